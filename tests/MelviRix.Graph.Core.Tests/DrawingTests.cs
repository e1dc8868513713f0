/*
 * Checks the drawing helpers apart from any pane: the brightness of the meter animation frames,
 * GraphObj's number-format strings with exponent shortening and decimal-point swapping, and its
 * light and dark colour arithmetic.
 */
using System.Drawing;
using System.Globalization;
using MelviRix.Graph.Core.UI;
using MelviRix.Platform;
using Xunit;

namespace MelviRix.Graph.Core.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void MeterFramesShadeFromTheMiddleFrameWithinTheirLimits()
        {
            SKMeterSet skin = new SKMeterSet
            {
                gradRadiusScale = new EllipseGrad { hScale = 0.4f, vScale = 0.4f },
                background = PColor.White,
                offset = new PColor(40, 40, 40),
                bmpWidth = 200,
                bmpHeight = 150,
                flashNum = 4,
            };
            PBitmap[] frames = new PBitmap[4];
            GradientBitmapManger.CreateAnimationBmp(null, ref skin, new PColor(100, 100, 100), new PColor(70, 70, 70), frames);

            // Frame 0 takes the second colour (70) and frame 1 the first (100). Each later frame
            // adds the 40 offset: 140, 180. ±6 allows for gradient rounding at the centre.
            int[] expected = { 70, 100, 140, 180 };
            for (int i = 0; i < frames.Length; i++)
            {
                Assert.Equal(new Size(200, 150), frames[i].BitmapSize);
                Assert.InRange(frames[i].Image.GetPixel(100, 75).R, expected[i] - 6, expected[i] + 6);
                // The corner stays the background colour in every frame.
                Ui.AssertColor(PColor.White, frames[i].Image.GetPixel(1, 1));
            }
        }

        [Fact]
        public void NumberTextIsFormattedShortenedAndGivenItsDecimalPoint()
        {
            // "E3" under the invariant culture gives "1.500E+000", which the shortening reduces to
            // "1.500E0".
            string text = 1.5.ToString(GraphObj.MakeEFormatStr(3), CultureInfo.InvariantCulture);
            GraphObj.ShortenExponentString(ref text);
            Assert.Equal("1.500E0", text);
            Assert.Equal("F2", GraphObj.MakeFFormatStr(2));
            // A negative digit count gives the bare specifier.
            Assert.Equal("F", GraphObj.MakeFFormatStr(-1));
            Assert.Equal("E", GraphObj.MakeEFormatStr(-1));

            // Each pair shows a rule: "+" and leading exponent zeros dropped, a minus sign kept,
            // surrounding spaces trimmed, and text without an exponent left as it is.
            string[,] shortened = { { "1.5E+005", "1.5E5" }, { "1.5E-005", "1.5E-5" }, { " 2E+010 ", "2E10" }, { "12.5", "12.5" } };
            for (int i = 0; i < shortened.GetLength(0); i++)
            {
                text = shortened[i, 0];
                GraphObj.ShortenExponentString(ref text);
                Assert.Equal(shortened[i, 1], text);
            }

            // The default comes from DrawSetting.deciPointType.
            Assert.Equal(DeciPointType.P, GraphObj.GetDecimalPointType());
            text = "1,5";
            // With no type given, the current type P turns the comma into a dot.
            GraphObj.ChangeDecimalPoint(ref text);
            Assert.Equal("1.5", text);
            GraphObj.ChangeDecimalPoint(DeciPointType.J, ref text);
            Assert.Equal("1,5", text);
        }

        [Fact]
        public void ColoursScaleEachChannelAndCapIt()
        {
            PColor light, dark;
            GraphObj.GetShadeColor(new PColor(200, 10, 100), out light, out dark);
            // Channels that run past 255 are capped there, and the dark colour below stops at 0:
            // 10 becomes 0.
            Assert.Equal(new PColor(255, 73, 163), light);
            Assert.Equal(new PColor(128, 0, 36), dark);
            // Dark is ×0.8 here (200 → 160, 5 → 4) and light ×1.25 capped (220 → 255, 100 → 125).
            Assert.Equal(new PColor(160, 80, 4), GraphObj.GetDarkColor(new PColor(200, 100, 5)));
            Assert.Equal(new PColor(255, 125, 0), GraphObj.GetLightColor(new PColor(220, 100, 0)));
        }
    }
}
