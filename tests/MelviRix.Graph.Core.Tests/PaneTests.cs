/*
 * Tests a pane in a shown Form and in print-mode panes. They check painting and repainting after a
 * resize, frame shading, grooved and unfilled groups, and the routing of mouse input with press
 * capture and hover cursors. The last two tests check that input waits for a back context and that
 * timer ids reach different sets of objects. The windowed test pumps the message loop until its
 * condition holds, since painting and resizing arrive as window messages.
 */
using System.Drawing;
using System.Windows.Forms;
using MelviRix.Graph.Core.UI;
using MelviRix.Platform;
using Xunit;
using MouseButtons = MelviRix.Platform.MouseButtons;

namespace MelviRix.Graph.Core.Tests
{
    public class PaneTests
    {
        [Fact]
        public void WindowPaintsTheTreeAndRepaintsItAtTheNewSize()
        {
            // A real shown form is needed so that the container receives paint and size messages.
            using (Form form = new Form { ClientSize = new Size(200, 150) })
            {
                CanvasContainer container = new CanvasContainer { Dock = DockStyle.Fill };
                form.Controls.Add(container);
                GraphPane pane = new GraphPane(0, 0, 0, 0, 0, FillMode.FILL, PColor.Black, PColor.White, container);
                PColor green = new PColor(0, 200, 0);
                GraphGroup group = new GraphGroup(pane, 10, 10, 50, 40, 0, FillMode.FILL, PColor.Black, green);

                form.Show();
                // The back bitmap exists only after the first paint or size has called
                // AllocBackContext.
                Ui.Pump(() => container.GetBackImage() != null);
                Assert.Equal(200, pane.Width);
                Ui.AssertColor(green, Ui.Pixel(pane, 30, 30));

                form.ClientSize = new Size(260, 180);
                // The resize frees the old back bitmap and allocates one 260 wide, so the check
                // waits for that width.
                Ui.Pump(() => container.GetBackImage() != null && container.GetBackImage().Width == 260);
                Assert.Equal(180, pane.Height);
                Ui.AssertColor(green, Ui.Pixel(pane, 30, 30));
                // Area no object covers shows the pane's White background.
                Ui.AssertColor(PColor.White, Ui.Pixel(pane, 250, 170));
                group.BackColor = green = new PColor(0, 100, 0);
                // Redraws the back image without any resize.
                pane.Display();
                Ui.AssertColor(green, Ui.Pixel(pane, 30, 30));

                // A paint copies the back image onto the screen context
                using (Bitmap screen = new Bitmap(260, 180))
                {
                    // DrawToBitmap raises a paint, which OnPaint routes to the pane.
                    container.DrawToBitmap(screen, new Rectangle(0, 0, 260, 180));
                    Ui.AssertColor(green, screen.GetPixel(30, 30));
                }
            }
        }

        [Fact]
        public void PrintRendersTheGroupFrameToABitmap()
        {
            GraphPane pane = new GraphPane(0, 0, 0, 0, 0, FillMode.FILL, PColor.Black, PColor.White, new CanvasContainer(), true);
            PColor blue = new PColor(0, 0, 200);
            new GraphGroup(pane, 10, 10, 40, 30, 3, FillMode.FILL, PColor.Black, blue);

            // Sizes the back bitmap to 100 by 80 without any window.
            pane.PreparePrint(100, 80);
            Bitmap image = pane.PrintToImage();

            Assert.Equal(new Size(100, 80), image.Size);
            Ui.AssertColor(blue, image.GetPixel(30, 25));
            // The 3 pixel frame covers y 10..12 at the top and 37..39 at the bottom. Top and left
            // take the dark shade of blue and bottom and right the light shade, so the group looks
            // sunken.
            Ui.AssertColor(new PColor(0, 0, 128), image.GetPixel(30, 12));    // top edge: dark
            Ui.AssertColor(new PColor(0, 0, 128), image.GetPixel(12, 25));    // left edge: dark
            Ui.AssertColor(new PColor(63, 63, 255), image.GetPixel(30, 37));  // bottom edge: light
            Ui.AssertColor(new PColor(63, 63, 255), image.GetPixel(47, 25));  // right edge: light
            Ui.AssertColor(PColor.White, image.GetPixel(5, 5));
            // FreeBackContext leaves the back image null.
            pane.PostPrint();
            Assert.Null(pane.GetContainer().GetBackImage());
        }

        [Fact]
        public void GroovedFrameIsTwoHalfFramesAndAnUnfilledGroupKeepsItsInside()
        {
            GraphPane pane = Ui.PrintPane(100, 80);
            PColor back = new PColor(100, 100, 100);
            // BorderGroove with width 4 gives two 2 pixel frames. The outer one is dark at the top
            // (y 10..11) and light at the bottom (38..39); the inner one is the reverse. Back 100
            // shades to 163 and 36.
            new GraphGroup(pane, 10, 10, 40, 30, GraphGroup.BorderGroove | 4, FillMode.FILL, PColor.Black, back);
            // FillMode.WHITE paints the inside white (x 75) but keeps the dark frame edge (x 61).
            new GraphGroup(pane, 60, 10, 30, 30, 2, FillMode.WHITE, PColor.Black, back);
            pane.PrintToImage();

            PColor light = new PColor(163, 163, 163), dark = new PColor(36, 36, 36);
            Ui.AssertColor(dark, Ui.Pixel(pane, 30, 11));     // outer frame, top
            Ui.AssertColor(light, Ui.Pixel(pane, 30, 13));    // inner frame, top
            Ui.AssertColor(back, Ui.Pixel(pane, 30, 25));
            Ui.AssertColor(dark, Ui.Pixel(pane, 30, 36));     // inner frame, bottom
            Ui.AssertColor(light, Ui.Pixel(pane, 30, 39));    // outer frame, bottom
            Ui.AssertColor(dark, Ui.Pixel(pane, 61, 25));
            Ui.AssertColor(PColor.White, Ui.Pixel(pane, 75, 25));
        }

        [Fact]
        public void MouseGoesToTheObjectUnderThePointerAndStaysWithItUntilRelease()
        {
            GraphPane pane = Ui.PrintPane();
            Probe a = new Probe(pane, 10, 10, 40, 40);
            Probe b = new Probe(pane, 60, 10, 40, 40);
            new HSplitter(pane, 110, 10, 6, 40);
            pane.PrintToImage();

            // The press on a captures the mouse: the move over b and the release still reach a,
            // and b logs nothing.
            pane.MouseDown(Ui.Left, new Point(20, 30));
            pane.MouseMove(Ui.Left, new Point(70, 30));
            pane.MouseUp(Ui.Left, new Point(70, 30));
            // Releases are logged without coordinates.
            Assert.Equal(new[] { "down 20,30", "move 70,30", "up" }, a.Log);
            Assert.Empty(b.Log);

            // The double click starts a new press on b, so the release after it also goes to b.
            pane.MouseDoubleClick(Ui.Left, new Point(70, 30));
            pane.MouseUp(Ui.Left, new Point(70, 30));
            Assert.Equal(new[] { "double", "up" }, b.Log);

            // Hover
            Control container = pane.GetContainer();
            a.Log.Clear();
            // Button value 0 means none is held, so these moves are hover. Over a, the cursor
            // becomes Cross.
            pane.MouseMove(0, new Point(20, 20));
            Assert.Equal(Cursors.Cross, container.Cursor);
            // The splitter's x 110..116 maps to Cursors.VSplit, and leaving a logs "leave" after
            // the earlier "enter".
            pane.MouseMove(0, new Point(112, 20));
            Assert.Equal(Cursors.VSplit, container.Cursor);
            Assert.Equal(new[] { "enter", "leave" }, a.Log);
            pane.MouseMove(0, new Point(150, 20));
            Assert.Equal(Cursors.Arrow, container.Cursor);
        }

        [Fact]
        public void MouseIsIgnoredUntilTheBackContextExists()
        {
            // Without PreparePrint or a paint there is no back context, so the press and release
            // are dropped.
            GraphPane pane = new GraphPane(0, 0, 0, 0, 0, FillMode.FILL, PColor.Black, PColor.White, new CanvasContainer(), true);
            Probe a = new Probe(pane, 0, 0, 40, 40);
            pane.MouseDown(Ui.Left, new Point(5, 5));
            pane.MouseUp(Ui.Left, new Point(5, 5));
            Assert.Empty(a.Log);
        }

        [Fact]
        public void PressRepeatTicksReachOnlyThePressedObjectAndOtherTimersAllObjects()
        {
            GraphPane pane = Ui.PrintPane();
            Probe pressed = new Probe(pane, 0, 0, 40, 40);
            Probe other = new Probe(pane, 50, 0, 40, 40);
            // Makes pressed the object holding the mouse, which the press-repeat timer needs.
            pane.MouseDown(Ui.Left, new Point(5, 5));

            // Scroll shares MOUSE_TIMER's value 1, so its ticks go only to the pressed object. The
            // flash id 2 reaches both objects and counts in flashCounter.
            pressed.SetTimer(TimerType.Scroll, 20);
            other.SetTimer(TimerType.GraphTimerFlash, 20);
            Ui.Pump(() => pressed.Log.Contains("timer 1") && pane.flashCounter >= 2);
            pressed.KillTimer(TimerType.Scroll);
            other.KillTimer(TimerType.GraphTimerFlash);

            Assert.DoesNotContain("timer 1", other.Log);
            Assert.Contains("timer 2", other.Log);
            Assert.Contains("timer 2", pressed.Log);

            // After KillTimer, 100 ms of pumping must add no flashes and no log lines.
            int flashes = pane.flashCounter;
            int ticks = pressed.Log.Count;
            Ui.PumpFor(100);
            Assert.Equal(flashes, pane.flashCounter);
            Assert.Equal(ticks, pressed.Log.Count);
        }
    }
}
