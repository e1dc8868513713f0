using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelviRix.Platform
{
    /// <summary>
    /// Windows Forms control that hosts a GraphPane. It passes paint and resize to the pane, holds
    /// the off-screen back bitmap the pane draws into, and copies it to the screen.
    /// </summary>
    public class CanvasContainer : Control
    {
        private Bitmap backImage;
        private Graphics backGraphics;

        public event Action<object> OnPaintEvent;
        public event Action<int, int> OnSizeChangedEvent;

        public CanvasContainer()
        {
            // The pane covers every pixel from its back bitmap, so the background is never erased.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
        }

        public Rectangle Rect
        {
            get { return ClientRectangle; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintEvent?.Invoke(e.Graphics);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            OnSizeChangedEvent?.Invoke(ClientSize.Width, ClientSize.Height);
            Invalidate();
        }

        public object CreateDrawContext()
        {
            return CreateGraphics();
        }

        public void DeleteDrawContext(object dc)
        {
            ((Graphics) dc).Dispose();
        }

        /// <summary>
        /// Makes a back bitmap of rect's size and returns a context on it; null for an empty rect.
        /// </summary>
        public object AllocBackContext(object graphics, Rectangle rect)
        {
            FreeBackContext();
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return null;
            }
            backImage = new Bitmap(rect.Width, rect.Height);
            backGraphics = Graphics.FromImage(backImage);
            return backGraphics;
        }

        public void FreeBackContext()
        {
            if (backGraphics != null)
            {
                backGraphics.Dispose();
                backImage.Dispose();
                backGraphics = null;
                backImage = null;
            }
        }

        public Bitmap GetBackImage()
        {
            return backImage;
        }

        /// <summary>
        /// Copies rect of the back bitmap to the same place on dc; a null dc gets nothing.
        /// </summary>
        public void Flush(object dc, Rectangle rect)
        {
            Graphics g = dc as Graphics;
            if (g != null && backImage != null)
            {
                g.DrawImage(backImage, rect, rect, GraphicsUnit.Pixel);
            }
        }

        public void BitBltBack(int dstX, int dstY, Rectangle srcRect)
        {
            if (backImage != null)
            {
                using (Graphics g = CreateGraphics())
                {
                    g.DrawImage(backImage, new Rectangle(dstX, dstY, srcRect.Width, srcRect.Height), srcRect, GraphicsUnit.Pixel);
                }
            }
        }

        public void SetCursor(CursorType type)
        {
            switch (type)
            {
                case CursorType.CROSS:
                    Cursor = Cursors.Cross;
                    break;
                case CursorType.HSplitter:
                    Cursor = Cursors.VSplit;
                    break;
                case CursorType.TopBottom:
                    Cursor = Cursors.HSplit;
                    break;
                default:
                    Cursor = Cursors.Arrow;
                    break;
            }
        }
    }
}
