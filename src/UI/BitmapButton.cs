/*
 * Extends the plain button by drawing a bitmap over its face: the up image in the normal state and
 * the down image in the pressed state. Each image is placed by the skin's alignment and centred
 * vertically. The pressed image is fitted inside the border, while the up image uses the full
 * button rectangle.
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    /// <summary>
    /// The images come from SetupSkin; a state without an image draws only the plain button.
    /// </summary>
    public class BitmapButton : Button
    {
        /// <summary>
        /// Holds the up and down images and their alignment; every draw and setter here reads it.
        /// </summary>
        protected BitmapBtnSkin skin;

        public Alignment ImageAlignment
        {
            set
            {
                skin.ImageAlignment = value;
                // Re-arranges so the layout picks up the new alignment.
                Arrange();
            }
        }

        public BitmapButton(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1)
            : base(parent, x, y, width, height, borderWidth)
        {
        }

        public virtual void SetupSkin(PBitmap imageUp, PBitmap imageDown, Alignment align)
        {
            // Changes fields on the current skin rather than replacing it.
            skin.ImageUp = imageUp;
            skin.ImageDown = imageDown;
            skin.ImageAlignment = align;
        }

        public virtual void SetupSkin(BitmapBtnSkin bitmapSkin)
        {
            skin = bitmapSkin;
        }

        public override void DrawStatusA(object dc)
        {
            base.DrawStatusA(dc);

            // The up image is placed within the full button rectangle, on top of the base button
            // face.
            if (skin.ImageUp != null)
            {
                Rectangle windowRect;
                GetLocation(out windowRect);
                Rectangle dst;
                Rectangle src = new Rectangle(new Point(0, 0), skin.ImageUp.BitmapSize);
                CalPosition(skin.ImageAlignment, windowRect, src, out dst);
                DrawIF.DrawBitmap(dc, skin.ImageUp, dst, src);
            }
        }

        public override void DrawStatusB(object dc)
        {
            base.DrawStatusB(dc);

            if (skin.ImageDown != null)
            {
                Rectangle windowRect;
                GetLocation(out windowRect);

                // Shrinks the area by borderWidth on each side. For example, a 100x40 button with
                // border 1 gives 98x38 at an offset of (1, 1).
                windowRect.Inflate(-borderWidth, -borderWidth);
                Rectangle dst;
                Rectangle src = new Rectangle(new Point(0, 0), skin.ImageDown.BitmapSize);
                CalPosition(skin.ImageAlignment, windowRect, src, out dst);
                DrawIF.DrawBitmap(dc, skin.ImageDown, dst, src);
            }
        }

        private void CalPosition(Alignment alignment, Rectangle windowRect, Rectangle imgRect, out Rectangle dstRect)
        {
            // Placement follows skin.ImageAlignment: Left puts the image at the left edge, Center
            // centres it both ways, and any other value puts it at the right edge. For a 100x40
            // area at the origin and a 16x16 image, Center gives (42, 12) and the right edge gives
            // (84, 12).
            Alignment alig = skin.ImageAlignment;

            if (alig != Alignment.Left)
            {
                if (alig == Alignment.Center)
                {
                    dstRect = new Rectangle(windowRect.Left + (windowRect.Width - imgRect.Width)/2,
                                            windowRect.Top + (windowRect.Height - imgRect.Height)/2, imgRect.Width, imgRect.Height);
                }
                else
                {
                    dstRect = new Rectangle(windowRect.Right - imgRect.Width, windowRect.Top + (windowRect.Height - imgRect.Height)/2, imgRect.Width, imgRect.Height);
                }
            }
            else
            {
                dstRect = new Rectangle(windowRect.Left, windowRect.Top + (windowRect.Height - imgRect.Height)/2, imgRect.Width, imgRect.Height);
            }
        }
    }
}
