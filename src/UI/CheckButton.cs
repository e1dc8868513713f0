/*
 * A toggle button whose Value picks the drawn look: A when false and B when true. A press previews
 * the opposite look. A release over the button flips Value, redraws and activates, while a release
 * elsewhere redraws the unchanged look. Pointer moves across the edge switch between the preview
 * and the current look. DrawButton frames the button by border width and overlays the on or off
 * text.
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    public class CheckButton : GraphObj
    {
        /// <summary>
        /// Index 0 is the outer shading and index 1 the inner shading for a 2-pixel border; a
        /// 1-pixel border uses only index 1.
        /// </summary>
        protected static PColor[] topLeft = { PColor.LightGray, PColor.White };
        protected static PColor[] bottomRight = { PColor.Black, new PColor(156,156,156)};
        protected static PColor[] actTopLeft = { PColor.Black, new PColor(156, 156, 156) };
        protected static PColor[] actBottomRight = { PColor.Black, new PColor(156, 156, 156) };
        
        protected int borderWidth;

        public PColor ButtonUpColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public PColor ButtonDownColor { get; set; }
        public bool Value { get; set; }
        public string OnString { get; set; }
        public string OffString { get; set; }

        public CheckButton(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1)
            : base(parent, x, y, width, height)
        {
            ForeColor = PColor.White;
            ButtonUpColor = PColor.Black;
            ButtonDownColor = PColor.Gray;
            this.borderWidth = borderWidth;
            Value = false;
            // Empty strings mean no text is drawn until they are set.
            OnString = "";
            OffString = "";
        }

        public override void DrawPrivate(object dc)
        {
            if (Value)
            {
                DrawStatusB(dc);
            }
            else
            {
                DrawStatusA(dc);
            }
        }

        public virtual void DrawStatusA(object dc)
        {
            Rectangle windowRect;
            GetLocation(out windowRect);
            DrawButton(dc, windowRect, borderWidth, ButtonUpColor, topLeft, bottomRight, Value, OnString, OffString, ForeColor);
        }

        public virtual void DrawStatusB(object dc)
        {
            Rectangle windowRect;
            GetLocation(out windowRect);
            DrawButton(dc, windowRect, borderWidth, ButtonDownColor, actTopLeft, actBottomRight, Value, OnString, OffString, ForeColor);
        }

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
                object backDC = BackDC();
                object dc = DC();

                DrawIF.SaveState(dc);
                DrawIF.SaveState(backDC);

                Clip(backDC);

                // Marks the pointer as inside, so MouseMove redraws only when the pointer leaves.
                isSelected = true;

                // Previews the state the button would toggle to in the back buffer, then flushes it.
                if (Value)
                {
                    DrawStatusA(backDC);
                }
                else
                {
                    DrawStatusB(backDC);
                }

                Clip(dc);
                Flush(dc, backDC);

                DrawIF.RestoreState(backDC);
                DrawIF.RestoreState(dc);
            }
        }

        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            // Release outside cancels the toggle and redraws the unchanged state. The new state is
            // drawn before Activate.
            if (Enable && IsSelected(point))
            {
                Value = !Value;
                Display();
                Activate();
            }
            else if (Enable)
            {
                // Display redraws from Value, which replaces the preview.
                Display();
            }
        }

        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (Enable)
            {
                bool status = IsSelected(point);

                if (isSelected != status)
                {
                    isSelected = status;
                    object dc = DC();
                    DrawIF.SaveState(dc);
                    Clip(dc);

                    // The preview shows while the pointer is inside. With Value false, inside
                    // draws B and outside draws A; with Value true, inside draws A and outside
                    // draws B.
                    if (Value == isSelected)
                    {
                        DrawStatusA(dc);
                    }
                    else
                    {
                        DrawStatusB(dc);
                    }

                    DrawIF.RestoreState(dc);
                }
            }
            else
            {
                isSelected = false;
            }
        }

        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            MouseDown(button, point);
        }

        public static void DrawButton(object dc, Rectangle rect, int borderWidth,
                                      PColor background, PColor[] topLeft, PColor[] bottomRight, bool value, string on, string off, PColor color)
        {
            // Width 1 gives a single shaded fill. Width 2 gives a shaded fill and then an inner
            // shaded outline one pixel in. Any other width draws no fill or frame.
            if (borderWidth == 1)
            {
                DrawIF.FillShadowedRect(dc, rect, 1, background, topLeft[1], bottomRight[1]);
            }
            else if (borderWidth == 2)
            {
                DrawIF.FillShadowedRect(dc, rect, 1, background, topLeft[0], bottomRight[0]);
                rect.Inflate(-1, -1);
                DrawIF.DrawShadowedRect(dc, rect, 1, topLeft[1], bottomRight[1]);
            }

            // Text is centred in the rectangle, which for width 2 is already inset by one pixel,
            // and is drawn only when the string for the current value is non-empty.
            if (value && on.Length > 0)
            {
                DrawIF.DrawSuitableText(dc, rect, on, color, Alignment.Center, FontStyle.NORMAL, null);
            }

            if (!value && off.Length > 0)
            {
                DrawIF.DrawSuitableText(dc, rect, off, color, Alignment.Center, FontStyle.NORMAL, null);
            }
        }
    }
}
