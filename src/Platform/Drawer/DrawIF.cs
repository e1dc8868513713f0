using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelviRix.Platform.Drawer
{
    /// <summary>
    /// Drawing interface on GDI+: every dc is a Graphics.
    /// </summary>
    public static class DrawIF
    {
        // Saved states of each context, newest on top
        private static readonly ConditionalWeakTable<Graphics, Stack<GraphicsState>> states =
            new ConditionalWeakTable<Graphics, Stack<GraphicsState>>();

        /// <summary>
        /// Pushes the clip of dc; a null dc is ignored.
        /// </summary>
        public static void SaveState(object dc)
        {
            Graphics g = dc as Graphics;
            if (g != null)
            {
                states.GetOrCreateValue(g).Push(g.Save());
            }
        }

        /// <summary>
        /// Pops the clip pushed last by SaveState; a null dc is ignored.
        /// </summary>
        public static void RestoreState(object dc)
        {
            Graphics g = dc as Graphics;
            if (g != null)
            {
                g.Restore(states.GetOrCreateValue(g).Pop());
            }
        }

        /// <summary>
        /// Narrows the clip to rect inside the clip already set.
        /// </summary>
        public static void Clip(object dc, Rectangle rect)
        {
            ((Graphics) dc).IntersectClip(rect);
        }

        public static void FillRectangle(object dc, PColor color, Rectangle rect)
        {
            using (SolidBrush brush = new SolidBrush(ToColor(color)))
            {
                ((Graphics) dc).FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Fills rect with the surround colour and the ellipse of the radii around center with a
        /// gradient from color at center to the surround colour at its edge.
        /// </summary>
        public static void FillRectangle(object dc, Rectangle rect, Point center, int radiusX, int radiusY, PColor color, PColor[] surroundColors)
        {
            Graphics g = (Graphics) dc;
            FillRectangle(dc, surroundColors[0], rect);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(center.X - radiusX, center.Y - radiusY, radiusX * 2, radiusY * 2);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterPoint = center;
                    brush.CenterColor = ToColor(color);
                    brush.SurroundColors = surroundColors.Select(ToColor).ToArray();
                    g.FillPath(brush, path);
                }
            }
        }

        /// <summary>
        /// Fills rect with back and draws its bevel of width pixels.
        /// </summary>
        public static void FillShadowedRect(object dc, Rectangle rect, int width, PColor back, PColor topLeft, PColor bottomRight)
        {
            FillRectangle(dc, back, rect);
            DrawShadowedRect(dc, rect, width, topLeft, bottomRight);
        }

        /// <summary>
        /// Bevel of width pixels inside rect: top and left edges in topLeft, bottom and right edges
        /// in bottomRight.
        /// </summary>
        public static void DrawShadowedRect(object dc, Rectangle rect, int width, PColor topLeft, PColor bottomRight)
        {
            if (width > 0)
            {
                FillRectangle(dc, bottomRight, new Rectangle(rect.Left, rect.Bottom - width, rect.Width, width));
                FillRectangle(dc, bottomRight, new Rectangle(rect.Right - width, rect.Top, width, rect.Height));
                FillRectangle(dc, topLeft, new Rectangle(rect.Left, rect.Top, rect.Width - width, width));
                FillRectangle(dc, topLeft, new Rectangle(rect.Left, rect.Top, width, rect.Height - width));
            }
        }

        public static void DrawBitmap(object dc, PBitmap bitmap, Rectangle dst, Rectangle src)
        {
            ((Graphics) dc).DrawImage(bitmap.Image, dst, src, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws text in rect at the alignment, centred vertically. The font, the default one of
        /// DrawSetting.fontNormalSize when null, is scaled down until the text fits.
        /// </summary>
        public static void DrawSuitableText(object dc, Rectangle rect, string text, PColor color, Alignment alignment, FontStyle style, Font font)
        {
            Graphics g = (Graphics) dc;
            FontFamily family = font != null ? font.FontFamily : FontFamily.GenericSansSerif;
            float size = font != null ? font.Size : DrawSetting.fontNormalSize;
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(ToColor(color)))
            {
                format.Alignment = alignment == Alignment.Left ? StringAlignment.Near
                                 : alignment == Alignment.Right ? StringAlignment.Far : StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                using (Font measure = new Font(family, size, GraphicsUnit.Pixel))
                {
                    SizeF needed = g.MeasureString(text, measure);
                    float scale = System.Math.Min(rect.Width / needed.Width, rect.Height / needed.Height);
                    if (scale < 1)
                    {
                        size *= scale;
                    }
                }
                if (size > 0)
                {
                    using (Font fitted = new Font(family, size, GraphicsUnit.Pixel))
                    {
                        g.DrawString(text, fitted, brush, rect, format);
                    }
                }
            }
        }

        public static void FillPolygon(object dc, PColor color, Point[] points)
        {
            using (SolidBrush brush = new SolidBrush(ToColor(color)))
            {
                ((Graphics) dc).FillPolygon(brush, points);
            }
        }

        public static void DrawPolygon(object dc, PColor color, Point[] points, int width)
        {
            using (Pen pen = new Pen(ToColor(color), width))
            {
                ((Graphics) dc).DrawPolygon(pen, points);
            }
        }

        /// <summary>
        /// Outline of width pixels along the inside of rect.
        /// </summary>
        public static void DrawRectangle(object dc, PColor color, Rectangle rect, int width)
        {
            using (Pen pen = new Pen(ToColor(color), width))
            {
                ((Graphics) dc).DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        private static Color ToColor(PColor color)
        {
            return Color.FromArgb(color.R, color.G, color.B);
        }
    }
}
