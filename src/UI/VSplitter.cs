using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    //--- VSplitter Class -----
    public class VSplitter : Splitter
    {
        // Constructor
        public VSplitter(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1,
                         int prevMargin = -1, int nextMargin = -1)
            : base(parent, x, y, width, height, borderWidth, prevMargin, nextMargin)
        {
            // Light blue is the default fill drawn by DrawSplitter.
            BackColor = PColor.LightBlue;
        }

        // eventhandler for the event of cursor move in to the object.
        public override void OnEnter(Point point)
        {
            // change the cursor to TopBottom
            if (Visible && Enable)
                GetPane().SetCursor(CursorType.TopBottom);
            // Base is called after the cursor change, whether or not the cursor was set.
            base.OnEnter();
        }

        // draws a splitter.
        public override void DrawSplitter(object dc, bool active)
        {
            DrawIF.SaveState(dc);
            Clip(dc);
            Rectangle rect;
            GetLocation(out rect);
            PColor background = GetBackground();
            // The active flag is ignored; the pressed and idle states look the same.
            DrawIF.FillRectangle(dc, background, rect);
            DrawIF.RestoreState(dc);
        }

        // calculates at what minimum and maximum distance can be moved.
        public override void GetMinMaxOffset(ref int min, ref int max)
        {
            // get nextObject and prevObject for moving
            GraphObj nextObj = GetNext();
            // Splitter sits between prev (above) and next (below); only those two panes resize.
            GraphObj prevObj = GetPrev();

            if (nextObj != null)
            {
                // Negative margins are written back as 0, so the stored margin changes after the
                // first drag.
                nextMargin = nextMargin < 0 ? 0 : nextMargin; // if it minus value, limit the Max movement to 0.
                // Moving down shrinks the next pane, so it can keep its margin. Height 100 with
                // margin 20 allows +80.
                max = nextObj.Height - nextMargin;
                max = max > 0 ? max : 0;
            }
            else
            {
                max = 0;
            }
            if (prevObj != null)
            {
                prevMargin = prevMargin < 0 ? 0 : prevMargin; // if it minus value, limit the Min movement to 0.
                // Moving up shrinks the previous pane, so min is negative. Height 100 with margin
                // 20 allows -80.
                min = prevMargin - prevObj.Height;
                min = min < 0 ? min : 0;
            }
            else
            {
                min = 0;
            }
        }

        // calculates the distance of movement.
        public override int GetOffset(Point current, Point first, int min, int max)
        {
            int offset = current.Y - first.Y;
            offset = offset < max ? offset : max;
            // Clamped to max first, then min; if min were greater than max, min would win.
            offset = offset > min ? offset : min;

            return (offset);
        }

        // calculates a drag rectangle
        public override void CalcDragLocation(Point point, ref Rectangle rect)
        {
            // calculate min, max offset
            int minOffset = 0, maxOffset = 0;
            GetMinMaxOffset(ref minOffset, ref maxOffset);

            // calcurate the amount of movement from the point.
            int offset = GetOffset(point, dragPoint, minOffset, maxOffset);

            // set dragging location
            GetLocation(out rect);
            // Only the vertical position moves; the width is kept.
            rect.Offset(0, offset); // translate the qty of moving
        }

        // moves and adjust the relevant object.
        public override void AdjustLocation(int offset)
        {
            // Zero offsets skip the relayout entirely.
            if (offset != 0)
            {
                // get nextObject and prevObject for moving
                GraphObj nextObj = GetNext();
                GraphObj prevObj = GetPrev();

                // adjust next object's location
                if (nextObj != null)
                {
                    Rectangle rect;
                    rect = nextObj.Rect;
                    // The next pane's top moves with the splitter, so its bottom edge stays put.
                    rect.Y += offset;
                    rect.Height -= offset;
                    nextObj.Rect = rect;
                }

                // adjust prev object's location
                if (prevObj != null)
                {
                    Rectangle rect;
                    rect = prevObj.Rect;
                    // The previous pane keeps its top and grows or shrinks at the bottom.
                    rect.Height += offset;
                    prevObj.Rect = rect;
                }

                // adjust this object's location
                {
                    Rectangle rect;
                    rect = Rect;
                    rect.Offset(0, offset);
                    Rect = rect;
                }
            }
        }
    }
}
