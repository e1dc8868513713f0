/*
 * Adds a text label to the bitmap button and draws it after the image in both states. The label
 * area leaves out the width of whichever image the current state shows, on the side set by the
 * label alignment, and the text is centred inside that area. Both skins are supplied together
 * through SetupSkin(labelSkin, bitmapSkin).
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    public class BitmapLabelButton : BitmapButton
    {
        /// <summary>
        /// Holds the label text, its color and its alignment.
        /// </summary>
        protected LabelBtnSkin labelSkin;

        public string ButtonLabel
        {
            get { return labelSkin.label; }
            set { labelSkin.label = value; }
        }

        public BitmapLabelButton(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1)
            : base(parent, x, y, width, height, borderWidth)
        {
        }

        public void SetupSkin(LabelBtnSkin labelSkin, BitmapBtnSkin bitmapSkin)
        {
            this.labelSkin = labelSkin;
            // The bitmap skin is passed to the base class, which draws the images.
            base.SetupSkin(bitmapSkin);
        }

        public override void DrawStatusA(object dc)
        {
            base.DrawStatusA(dc);
            Rectangle windowRect;
            GetLocation(out windowRect);
            // The label uses the full button rectangle in both states, including the pressed state
            // where the image is inset.
            DrawLabel(dc, windowRect);
        }

        public override void DrawStatusB(object dc)
        {
            base.DrawStatusB(dc);
            Rectangle windowRect;
            GetLocation(out windowRect);
            DrawLabel(dc, windowRect);
        }

        private void DrawLabel(object dc, Rectangle rect)
        {
            Rectangle area;
            Rectangle imgRect;

            // The image width is taken from the image shown in the current state. If that state
            // has no image, the size is zero and the label gets the whole rectangle.
            if (skin.ImageDown != null && buttonDown)
            {
                imgRect = new Rectangle(new Point(0, 0), skin.ImageDown.BitmapSize);
            }
            else if (skin.ImageUp != null && !buttonDown)
            {
                imgRect = new Rectangle(new Point(0, 0), skin.ImageUp.BitmapSize);
            }
            else
            {
                imgRect = new Rectangle(0, 0, 0, 0);
            }

            CalPosition(rect, imgRect, out area);
            DrawIF.DrawSuitableText(dc, area, labelSkin.label, labelSkin.labelFontColor, Alignment.Center, FontStyle.NORMAL, null);
        }

        private void CalPosition(Rectangle windowRect, Rectangle imgRect, out Rectangle dstRect)
        {
            // Left places the text area after the image, Right ends it before the image, and any
            // other value uses the whole rectangle. For a 100-wide button and a 16-wide image,
            // Left gives x+16 with width 84, and Right gives x with width 84.
            Alignment alig = labelSkin.labelAlign;

            if (alig != Alignment.Left)
            {
                if (alig == Alignment.Right)
                {
                    dstRect = new Rectangle(windowRect.Left, windowRect.Top, windowRect.Width - imgRect.Width, windowRect.Height);
                }
                else
                {
                    dstRect = windowRect;
                }
            }
            else
            {
                dstRect = new Rectangle(windowRect.Left + imgRect.Width, windowRect.Top, windowRect.Width - imgRect.Width, windowRect.Height);
            }
        }
    }
}
