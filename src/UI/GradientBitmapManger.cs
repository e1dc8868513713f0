/*
 * Builds the frames of a flashing meter animation in advance. Each frame is an elliptical gradient
 * whose color and centre shift depend on how far the frame is from a middle frame. The caller's
 * bmps array sets the number of frames, and each entry is replaced by a new bitmap created from dc
 * and drawn through its own context.
 */
using System;
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    public static class GradientBitmapManger
    {
        public static void CreateAnimationBmp(object dc, ref SKMeterSet skin, PColor color1, PColor color2, PBitmap[] bmps)
        {
            // Index of the middle frame; for example, flashNum 7 gives 3.
            int critical = (skin.flashNum - 1)/2;
            int diffR = skin.offset.R;
            int diffG = skin.offset.G;
            int diffB = skin.offset.B;

            for (int i = 0; i < bmps.Length; i++)
            {
                int r = color1.R;
                int g = color1.G;
                int b = color1.B;
                EllipseGrad offsetScale = new EllipseGrad {hScale = 0, vScale = 0};

                if (i < critical)
                {
                    // Frames before the middle darken by distance times offset, but not below
                    // color2. With R 200, offset 20, color2.R 100 and middle 3, frame 0 gets 140.
                    r = Math.Max(r - (critical - i)*diffR, color2.R);
                    g = Math.Max(g - (critical - i)*diffG, color2.G);
                    b = Math.Max(b - (critical - i)*diffB, color2.B);
                    offsetScale.hScale = skin.offsetScale.hScale*(critical - i);
                    offsetScale.vScale = skin.offsetScale.vScale*(critical - i);
                }
                else
                {
                    // Frames from the middle on brighten by distance times offset, capped at 255.
                    // Continuing the example, frame 5 gets 240 and frame 6 gets 255.
                    r = Math.Min(r + (i - critical)*diffR, 255);
                    g = Math.Min(g + (i - critical)*diffG, 255);
                    b = Math.Min(b + (i - critical)*diffB, 255);
                    // For frames past the middle, (critical - i) is negative, so the centre moves
                    // the other way at twice the rate. For example, hScale 0.01 at frame 5 gives
                    // -0.04.
                    offsetScale.hScale = skin.offsetScale.hScale*(critical - i)*2;
                    offsetScale.vScale = skin.offsetScale.vScale*(critical - i)*2;
                }

                PColor color = new PColor(r, g, b);

                bmps[i] = new PBitmap(dc, skin.bmpWidth, skin.bmpHeight);
                // The bitmap's context is opened for the draw and released right after it.
                bmps[i].GetDC();
                DrawMeterSetBmp(bmps[i].DC(), ref skin,
                                new Rectangle(0, 0, skin.bmpWidth, skin.bmpHeight),
                                color, offsetScale);
                bmps[i].ReleaseDC();
            }
        }

        private static void DrawMeterSetBmp(object dc, ref SKMeterSet skin, Rectangle rect, PColor color, EllipseGrad offsetScale)
        {
            // The rectangle starts at the origin, so the centre is half its width and height.
            Point center = new Point((rect.Right - rect.Left)/2, (rect.Bottom - rect.Top)/2);
            // vScale scales the horizontal values and hScale the vertical ones. For example, a
            // 100x60 bitmap with both radius scales at 0.5 gives radii of 50 and 30.
            int majorX = (int) (rect.Width*skin.gradRadiusScale.vScale);
            int majorY = (int) (rect.Height*skin.gradRadiusScale.hScale);
            int offsetX = (int) (rect.Width*(skin.centerOffsetScale.vScale + offsetScale.vScale));
            int offsetY = (int) (rect.Height*(skin.centerOffsetScale.hScale + offsetScale.hScale));
            Point offset = new Point(center.X + offsetX, center.Y + offsetY);
            // The skin background is the only color in the gradient array.
            PColor[] gradColor = {skin.background};
            DrawIF.FillRectangle(dc, rect, offset, majorX, majorY, color, gradColor);
        }
    }
}
