/*
 * Exercises buttons through a pane from Ui.PrintPane, pressing them with pane.MouseDown and
 * MouseUp and reading pixels of the rendered image. The checks cover a push button that shows its
 * down colour only while held and fires only on release over it, bitmap buttons that place their
 * skin image by alignment and draw a label beside it, and a check button whose Value flips only on
 * release over it.
 */
using System.Drawing;
using MelviRix.Graph.Core.UI;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;
using Xunit;

namespace MelviRix.Graph.Core.Tests
{
    public class ButtonTests
    {
        private static readonly PColor Red = new PColor(255, 0, 0);
        private static readonly PColor Blue = new PColor(0, 0, 255);

        [Fact]
        public void PushButtonShowsPressedWhileHeldAndFiresOnlyOnReleaseOverIt()
        {
            GraphPane pane = Ui.PrintPane();
            Button button = new Button(pane, 10, 10, 40, 20) { ButtonDownColor = Red };
            int activated = 0;
            button.Activated += (sender, e) => activated++;
            // Renders once so the first pixel checks start from a drawn button.
            pane.PrintToImage();

            pane.MouseDown(Ui.Left, new Point(30, 20));
            Ui.AssertColor(Red, Ui.Pixel(pane, 30, 20));
            pane.MouseUp(Ui.Left, new Point(30, 20));
            Ui.AssertColor(PColor.Gray, Ui.Pixel(pane, 30, 20));
            Assert.Equal(1, activated);

            pane.MouseDown(Ui.Left, new Point(30, 20));
            // (100, 100) lies outside the button's 10..50 by 10..30, so the release neither
            // activates it nor leaves it drawn pressed.
            pane.MouseUp(Ui.Left, new Point(100, 100));
            Ui.AssertColor(PColor.Gray, Ui.Pixel(pane, 30, 20));
            Assert.Equal(1, activated);
        }

        [Fact]
        public void BitmapButtonsDrawTheirSkinImageByAlignmentAndTheLabelBesideIt()
        {
            GraphPane pane = Ui.PrintPane();
            BitmapButton button = new BitmapButton(pane, 10, 40, 60, 20);
            // Right alignment puts the 10 pixel image at x 60..70 of the 10..70 button, so x 65 is
            // red and x 15 is the gray face.
            button.SetupSkin(Solid(Red), Solid(Blue), Alignment.Right);
            BitmapLabelButton labelled = new BitmapLabelButton(pane, 10, 70, 100, 20);
            labelled.SetupSkin(new LabelBtnSkin { label = "Label", labelFontColor = new PColor(0, 255, 0), labelAlign = Alignment.Left },
                               new BitmapBtnSkin { ImageUp = Solid(Red), ImageDown = Solid(Blue), ImageAlignment = Alignment.Left });
            Bitmap image = pane.PrintToImage();

            Ui.AssertColor(Red, image.GetPixel(65, 50));
            Ui.AssertColor(PColor.Gray, image.GetPixel(15, 50));
            button.ImageAlignment = Alignment.Center;
            // Redraws into the same bitmap that PrintToImage returned, so image shows the change.
            // Centred, the image covers x 35..45.
            button.Draw();
            Ui.AssertColor(Red, image.GetPixel(40, 50));
            Ui.AssertColor(PColor.Gray, image.GetPixel(65, 50));

            pane.MouseDown(Ui.Left, new Point(40, 50));
            // The down image replaces the up image while held.
            Ui.AssertColor(Blue, image.GetPixel(40, 50));
            pane.MouseUp(Ui.Left, new Point(40, 50));

            Ui.AssertColor(Red, image.GetPixel(15, 80));
            // The loose thresholds accept the antialiased edges of the label text.
            System.Func<Color, bool> green = c => c.G > 150 && c.R < 100 && c.B < 100;
            // The left-aligned image fills x 10..20, so the green label must lie only to its
            // right.
            Assert.Equal(0, Ui.CountPixels(image, new Rectangle(10, 70, 10, 20), green));
            Assert.True(Ui.CountPixels(image, new Rectangle(20, 70, 90, 20), green) > 0);
        }

        [Fact]
        public void CheckButtonFlipsOnReleaseOverItAndShowsTheStringOfItsValue()
        {
            GraphPane pane = Ui.PrintPane();
            // With OffString empty, white pixels inside the frame appear only when the ON text is
            // drawn.
            CheckButton check = new CheckButton(pane, 10, 10, 60, 24) { OnString = "ON", OffString = "" };
            int activated = 0;
            check.Activated += (sender, e) => activated++;
            Bitmap image = pane.PrintToImage();
            // Two pixels in from each edge, to leave out the frame.
            Rectangle inside = new Rectangle(12, 12, 56, 20);
            System.Func<Color, bool> white = c => c.R > 200 && c.G > 200 && c.B > 200;

            Ui.Click(pane, 40, 22);
            Assert.True(check.Value);
            Assert.Equal(1, activated);
            Assert.True(Ui.CountPixels(image, inside, white) > 0);

            pane.MouseDown(Ui.Left, new Point(40, 22));
            // While held, the button previews the value a release would give, here OFF, in black.
            Ui.AssertColor(PColor.Black, Ui.Pixel(pane, 13, 22));   // the preview of OFF
            // A release outside cancels: Value, colour and the Activated count stay as before the
            // press.
            pane.MouseUp(Ui.Left, new Point(150, 100));
            Assert.True(check.Value);
            Ui.AssertColor(PColor.Gray, Ui.Pixel(pane, 13, 22));
            Assert.Equal(1, activated);

            Ui.Click(pane, 40, 22);
            Assert.False(check.Value);
            Assert.Equal(0, Ui.CountPixels(image, inside, white));
        }

        /// <summary>
        /// GetDC must come before DC(), which is null until then. ReleaseDC disposes the Graphics
        /// once the fill is done. The null dc is accepted because PBitmap does not keep it.
        /// </summary>
        private static PBitmap Solid(PColor color)
        {
            PBitmap bitmap = new PBitmap(null, 10, 10);
            bitmap.GetDC();
            DrawIF.FillRectangle(bitmap.DC(), color, new Rectangle(0, 0, 10, 10));
            bitmap.ReleaseDC();
            return bitmap;
        }
    }
}
