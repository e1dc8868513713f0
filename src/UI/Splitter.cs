using System;
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    //--- Splitter Class -----
    public class Splitter : GraphObj
    {
        /// <summary>
        /// Base splitter; subclasses supply the geometry through the virtual hooks below.
        /// </summary>
        protected int borderWidth;
        /// <summary>
        /// A negative margin means no margin; subclasses treat it as 0 when computing drag limits.
        /// </summary>
        protected int prevMargin;
        protected int nextMargin;

        // Constructor
        public Splitter(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1,
                        int prevMargin = -1, int nextMargin = -1)
            : base(parent, x, y, width, height)
        {
            this.borderWidth = borderWidth;
            this.prevMargin = prevMargin;
            this.nextMargin = nextMargin;
        }

        // draws by processing commands of Graphic Driver.
        public override void DrawPrivate(object dc)
        {
            DrawSplitter(dc, false);
        }

        // eventhandlers for Mouse event.
        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            // save a drag start point
            dragPoint = point;

            // draw splitter as a active state
            Object dcBack = BackDC();
            // Draws the active state into the back buffer, then flushes to the screen to avoid
            // flicker.
            Object dc = DC();
            // Both contexts are saved before clipping and restored in reverse order.
            DrawIF.SaveState(dc);
            DrawIF.SaveState(dcBack);
            Clip(dc);
            Clip(dcBack);

            DrawSplitter(dcBack, true);

            // flush   
            Flush(dc, dcBack);

            DrawIF.RestoreState(dcBack);
            DrawIF.RestoreState(dc);
        }

        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
        }

        /// <summary>
        /// Offsets are measured from the last move point, not the press point, because dragPoint is
        /// reset at the end.
        /// </summary>
        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            // calculate min, max offset
            int minOffset = 0, maxOffset = 0;
            // Limits are recomputed on every move because the neighbouring panes resize as the
            // drag goes on.
            GetMinMaxOffset(ref minOffset, ref maxOffset);

            // calcurate the amount of movement from the point.
            int offset = GetOffset(point, dragPoint, minOffset, maxOffset);

            // move the splitter
            AdjustLocation(offset);

            // re-arrange
            parent.Arrange();

            // An Activated handler replaces the default redraw, so it has to redraw the panes
            // itself.
            if (Activated != null)
            {
                Activated(this, null);
            }
            else
            {
                // redraw parent panes
                parent.Draw();
                parent.Flush();
            }

            // reset the point to drag
            dragPoint = point;
        }

        /// <summary>
        /// A double-click only repeats the press highlight.
        /// </summary>
        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            MouseDown(button, point);
        }

        // eventhandler for the event of cursor move out from the object
        public override void OnLeave(Point point)
        {
            // Restores the arrow cursor that a subclass's OnEnter changed.
            base.OnLeave(point);
            // change the cursor to arrow
            GetPane().SetCursor(CursorType.Arrow);
        }

        // eventhandler for the event just after drag and drop.
        // draws a drag rectangle.
        public override void DragDraw(object dc, Point point)
        {
            // Outline of where the splitter would land, clamped to the same limits as MouseMove.
            CalcDragLocation(point, ref dragRect);

            // draw a drag rectangle
            Rectangle rect = dragRect;
            DrawIF.SaveState(dc);
            Clip(dc, rect);
            // Draws three nested 1 px white rectangles, making a 3 px frame inside the drag rect.
            for (int i = 0; i < 3; i++)
            {
                DrawIF.DrawRectangle(dc, PColor.White, rect, 1);
                rect.Inflate(-1, -1);
            }
            DrawIF.RestoreState(dc);
        }
        
        // sets the margin.
        public virtual void SetMargin(int prev, int next)
        {
            this.prevMargin = prev;
            this.nextMargin = next;
        }

        // gets the margin.
        public virtual void GetMargin(ref int prev, ref int next)
        {
            prev = prevMargin;
            next = nextMargin;
        }

        // draws a splitter.
        public virtual void DrawSplitter(object dc, bool active)
        {
        }

        // calculates at what minimum and maximum distance can be moved.
        public virtual void GetMinMaxOffset(ref int min, ref int max)
        {
        }

        // calculates the distance of movement.
        public virtual int GetOffset(Point current, Point first, int min, int max)
        {
            // The base splitter never moves; subclasses supply the offset.
            return 0;
        }

        // calculates a drag rectangle
        public virtual void CalcDragLocation(Point point, ref Rectangle dragRect)
        {
        }

        // moves and adjust the relevant object.
        public virtual void AdjustLocation(int offset)
        {
        }
    }
}
