/*
 * A push button with two drawn looks: A when up and B when down, chosen by buttonDown. A press
 * draws B into the back buffer and flushes it to the screen. A release draws A again and calls
 * Activate only when the pointer is still over the button. While the pointer crosses the button
 * edge, moves redraw the screen directly. When the button is disabled, input is ignored.
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    public class Button : GraphObj
    {
        /// <summary>
        /// Static, so these shading colors are shared by every button.
        /// </summary>
        protected static PColor topLeft = PColor.White;
        protected static PColor bottomRight = new PColor(156,156,156);
        protected static PColor actTopLeft = new PColor(156, 156, 156);
        protected static PColor actBottomRight = new PColor(156, 156, 156);

        protected int borderWidth;
        protected bool buttonDown;

        public PColor ButtonUpColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public PColor ButtonDownColor { get; set; }

        public Button(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1)
            : base(parent, x, y, width, height)
        {
            ForeColor = PColor.White;
            ButtonUpColor = PColor.Gray;
            ButtonDownColor = PColor.Gray;
            this.borderWidth = borderWidth;
            buttonDown = false;
        }

        public override void DrawPrivate(object dc)
        {
            if (!buttonDown)
            {
                DrawStatusA(dc);
            }
            else
            {
                DrawStatusB(dc);
            }
        }

        public virtual void DrawStatusA(object dc)
        {
            Rectangle windowRect;
            GetLocation(out windowRect);
            DrawButton(dc, windowRect, borderWidth, ButtonUpColor, topLeft, bottomRight);
        }

        public virtual void DrawStatusB(object dc)
        {
            Rectangle windowRect;
            GetLocation(out windowRect);
            DrawButton(dc, windowRect, borderWidth, ButtonDownColor, actTopLeft, actBottomRight);
        }

        /// <summary>
        /// Empty here; DrawPrivate calls only DrawStatusA and DrawStatusB.
        /// </summary>
        public virtual void DrawStatusC(object dc)
        {
        }

        public virtual void DrawStatusD(object dc)
        {
        }

        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (Enable)
            {
                // Both contexts come from the object tree; the pane holds them open during mouse
                // dispatch.
                object backDC = BackDC();
                object dc = DC();

                DrawIF.SaveState(dc);
                DrawIF.SaveState(backDC);

                // Marks the pointer as inside, so the next MouseMove redraws only if the pointer
                // leaves.
                isSelected = true;
                Clip(backDC);

                DrawStatusB(backDC);
                Clip(dc);
                Flush(dc, backDC);

                DrawIF.RestoreState(backDC);
                DrawIF.RestoreState(dc);

                // Set after the flush; from here on a full redraw shows state B.
                buttonDown = true;
            }
        }

        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (Enable)
            {
                object backDC = BackDC();
                object dc = DC();

                DrawIF.SaveState(dc);
                DrawIF.SaveState(backDC);

                Clip(backDC);
                DrawStatusA(backDC);
                Clip(dc);
                Flush(dc, backDC);

                DrawIF.RestoreState(backDC);
                DrawIF.RestoreState(dc);

                buttonDown = false;

                // Releasing off the button leaves it up without activating it, so a drag off the
                // button cancels the click.
                if (IsSelected(point))
                {
                    Activate();
                }
            }
        }

        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (Enable)
            {
                bool status = IsSelected(point);

                // Redraws only when the pointer crosses the button edge. It draws straight to the
                // screen context, not to the back buffer.
                if (isSelected != status)
                {
                    isSelected = status;
                    object dc = DC();
                    DrawIF.SaveState(dc);
                    Clip(dc);

                    if (status)
                    {
                        DrawStatusB(dc);
                    }
                    else
                    {
                        DrawStatusA(dc);
                    }

                    DrawIF.RestoreState(dc);
                }
            }
            else
            {
                // A disabled button never counts as selected.
                isSelected = false;
            }
        }

        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            // A double click repeats the press; the matching MouseUp finishes it.
            MouseDown(button, point);
        }

        public static void DrawButton(object dc, Rectangle rect, int borderWidth,
                                      PColor background, PColor topLeft, PColor bottomRight)
        {
            // The shadow line width is fixed at 1.
            DrawIF.FillShadowedRect(dc, rect, 1, background, topLeft, bottomRight);
        }
    }
}
