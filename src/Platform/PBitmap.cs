using System.Drawing;

namespace MelviRix.Platform
{
    /// <summary>
    /// Off-screen bitmap; GetDC opens a drawing context on it, DC returns it and ReleaseDC frees it.
    /// </summary>
    public class PBitmap
    {
        private Graphics graphics;

        public Bitmap Image { get; }

        public Size BitmapSize
        {
            get { return Image.Size; }
        }

        /// <summary>
        /// dc is the context the bitmap is made for; GDI+ bitmaps need none, so it is not kept.
        /// </summary>
        public PBitmap(object dc, int width, int height)
        {
            Image = new Bitmap(width, height);
        }

        public void GetDC()
        {
            if (graphics == null)
            {
                graphics = Graphics.FromImage(Image);
            }
        }

        public object DC()
        {
            return graphics;
        }

        public void ReleaseDC()
        {
            if (graphics != null)
            {
                graphics.Dispose();
                graphics = null;
            }
        }
    }
}
