/*
 * Drives the scrollbar widgets and the scroll view through a print-mode pane by pressing, dragging
 * and releasing at pane coordinates, then reads back values, layout and pixels. Each test builds
 * its widgets, calls Create and SetMinMaxView, and prints before any input. Held buttons and page
 * areas repeat on Windows Forms timers, so those cases pump the message loop with Ui.Pump and
 * Ui.PumpFor. The numbers follow one geometry: a 200 px bar with two 17 px buttons leaves a 166 px
 * track.
 */
using System.Drawing;
using MelviRix.Graph.Core.UI;
using MelviRix.Platform;
using Xunit;

namespace MelviRix.Graph.Core.Tests
{
    public class ScrollTests
    {
        [Fact]
        public void VerticalScrollbarStepsRepeatsDragsAndPages()
        {
            GraphPane pane = Ui.PrintPane(100, 250);
            // The bar sits at pane (10, 10) and is 18 by 200. Its step shows as 10, since one
            // button press moves the value from 0 to 10.
            VScrollbar bar = new VScrollbar(pane, 10, 10, 18, 200, 10);
            bar.Create(2);
            // Values run from 0 to 400 with a 100 unit view, so the value can reach only 300 (max
            // less view). The thumb takes 166 * 100 / 400 = 41.5, drawn as 41 px.
            bar.SetMinMaxView(0, 400, 100);
            int changed = 0;
            bar.ValueChanged += (sender, e) => changed++;
            pane.PrintToImage();

            // Down button (at y 183 to 199 of the bar): one step, then repeats while held
            pane.MouseDown(Ui.Left, new Point(19, 201));
            Assert.Equal(10, bar.value);
            // Holding the down button repeats the step on a timer, so pumping until 30 proves at
            // least two repeats after the first press.
            Ui.Pump(() => bar.value >= 30);
            pane.MouseUp(Ui.Left, new Point(19, 201));
            long held = bar.value;
            // After release no timer may fire again, so the value must not move while messages are
            // pumped for a further 100 ms.
            Ui.PumpFor(100);
            Assert.Equal(held, bar.value);
            // Each step of 10 raises ValueChanged once, so the handler count equals the value
            // divided by 10.
            Assert.Equal(held / 10, changed);

            // Thumb: 41 px of a 166 px track starting at y 27
            bar.SetValue(0);
            pane.PrintToImage();
            // The press at y 37 lands 10 px into the track, inside the thumb at 27 to 68. Dragging
            // 50 px moves the value by 50 * 400 / 166, about 120.5, which is kept as 120.
            pane.MouseDown(Ui.Left, new Point(19, 37));
            pane.MouseMove(Ui.Left, new Point(19, 87));
            pane.MouseUp(Ui.Left, new Point(19, 87));
            Assert.Equal(120, bar.value);

            // Below the thumb: one view toward the press, repeated up to the pressed place
            pane.PrintToImage();
            // At value 120 the thumb starts near track pixel 49 (120 * 166 / 400). Pane y 177 is
            // 150 px into the track, below the thumb, so the press pages by one view: 120 + 100 =
            // 220.
            pane.MouseDown(Ui.Left, new Point(19, 177));
            Assert.Equal(220, bar.value);
            // Paging repeats toward the pressed place and stops at 300, the highest value the
            // range allows.
            Ui.Pump(() => bar.value == 300);
            pane.MouseUp(Ui.Left, new Point(19, 177));
        }

        [Fact]
        public void HorizontalScrollbarStepsDragsAndPages()
        {
            GraphPane pane = Ui.PrintPane(250, 100);
            HScrollbar bar = new HScrollbar(pane, 10, 10, 200, 18, 10);
            bar.Create(2);
            bar.SetMinMaxView(0, 400, 100);
            pane.PrintToImage();

            // Pane x 201 hits the right button (x 193 to 209), which steps to 10; x 19 hits the
            // left button and steps back to 0.
            Ui.Click(pane, 201, 19);
            Assert.Equal(10, bar.value);
            Ui.Click(pane, 19, 19);
            Assert.Equal(0, bar.value);

            // Thumb: 41 px of a 166 px track starting at x 27
            pane.MouseDown(Ui.Left, new Point(37, 19));
            pane.MouseMove(Ui.Left, new Point(87, 19));
            pane.MouseUp(Ui.Left, new Point(87, 19));
            Assert.Equal(120, bar.value);

            pane.PrintToImage();
            // At value 120 the thumb starts near x 76, so x 40 lies before it and pages back one
            // view: 120 - 100 = 20.
            Ui.Click(pane, 40, 19);
            Assert.Equal(20, bar.value);
        }

        [Fact]
        public void SimpleScrollbarsHaveOnlyTheirThumb()
        {
            GraphPane pane = Ui.PrintPane();
            SimpleVScrollbar vertical = new SimpleVScrollbar(pane, 0, 0, 18, 100);
            SimpleHScrollbar horizontal = new SimpleHScrollbar(pane, 20, 0, 100, 18);
            vertical.Create(2);
            horizontal.Create(2);
            pane.Arrange();

            // Simple bars create only the thumb, with no buttons, so the thumb fills the bar
            // inside a 1 px border: 18 - 2 = 16 across and 100 - 2 = 98 along.
            Assert.Equal(1, vertical.GetChildNum());
            Assert.Null(vertical.buttonUp);
            Assert.Equal(new Rectangle(1, 1, 16, 98), vertical.bar.Rect);
            Assert.Equal(1, horizontal.GetChildNum());
            Assert.Null(horizontal.buttonLeft);
            Assert.Equal(new Rectangle(1, 1, 98, 16), horizontal.bar.Rect);
        }

        [Fact]
        public void SetValueKeepsTheValueInRangeAndTheBarHidesWhenAllFits()
        {
            Scrollbar bar = new Scrollbar();
            bar.SetMinMaxView(10, 100, 40);
            Assert.True(bar.Visible);
            // The value is kept between min and max less view. 80 becomes 100 - 40 = 60, and -5
            // rises to the min of 10.
            bar.SetValue(80);
            Assert.Equal(60, bar.GetValue());
            bar.SetValue(-5);
            Assert.Equal(10, bar.GetValue());

            bar.SetValue(50);
            // A view of 120 covers the whole 10 to 100 range, so the bar hides and the value
            // returns to the min. A zero view on a zero-based range hides it as well.
            bar.SetMinMaxView(10, 100, 120);
            Assert.False(bar.Visible);
            Assert.Equal(10, bar.GetValue());
            bar.SetMinMaxView(0, 100, 0);
            Assert.False(bar.Visible);
        }

        [Fact]
        public void ThumbAreasAndValuesFollowItsPlaceOnTheTrack()
        {
            GraphPane pane = Ui.PrintPane(100, 250);
            VScrollbar bar = new VScrollbar(pane, 0, 0, 18, 200);
            bar.Create(2);
            bar.SetMinMaxView(100, 500, 100);
            // The range is 100 to 500 with a 100 view. 250 is 150 above the min, so the thumb
            // starts at 150 * 166 / 400 = 62.25, kept as 62, and runs through 103.
            bar.SetValue(250);
            pane.PrintToImage();
            Bar thumb = (Bar) bar.bar;

            // Track 166 px, thumb 41 px at 62
            Assert.Equal(AreaType.PrevPage, thumb.Where(61));
            Assert.Equal(AreaType.ScrollBox, thumb.Where(62));
            Assert.Equal(AreaType.ScrollBox, thumb.Where(103));
            Assert.Equal(AreaType.NextPage, thumb.Where(104));
            // CalcValue maps a track offset back to a value counted from the min. Offset 0 gives
            // 100, and offset 50 gives 100 + 50 * 400 / 166 = 220.
            Assert.Equal(100, thumb.CalcValue(0, 166));
            Assert.Equal(220, thumb.CalcValue(50, 166));
        }

        [Fact]
        public void ScrollViewLaysOutHidesScrollsAndTakesGestures()
        {
            GraphPane pane = Ui.PrintPane(250, 200);
            ScrollManager manager = new ScrollManager(pane, 0, 0, 200, 150);
            Scroll scroll = new Scroll(manager);
            // The content is 400 wide and 100 high inside a 200 by 150 view, so only the
            // horizontal bar is needed.
            scroll.SetVSize(400, 100);
            new VScrollbar(manager).Create(2);
            new HScrollbar(manager).Create(2);
            PColor red = new PColor(255, 0, 0);
            new GraphGroup(scroll, 20, 10, 300, 30, 0, FillMode.FILL, PColor.Black, red);
            int scrolled = 0;
            manager.Scrolled += (sender, e) => scrolled++;
            pane.PrintToImage();

            long width, height, x, y;
            Assert.False(manager.vScrollbar.Visible);
            Assert.True(manager.hScrollbar.Visible);
            manager.GetRSize(out width, out height);
            // Across, the real size leaves 1 px of border on each side (200 - 2 = 198). Down, it
            // stops above the 16 px horizontal bar, which starts at y 134.
            Assert.Equal(198, width);
            Assert.Equal(133, height);
            manager.GetVSize(out width, out height);
            Assert.Equal(400, width);
            Assert.Equal(100, height);
            // The red group starts at x 20 of the content, so before any scrolling pane x 22 is
            // red and x 12 is not.
            Ui.AssertColor(red, Ui.Pixel(pane, 22, 20));
            Assert.NotEqual(red.R, Ui.Pixel(pane, 12, 20).R);

            // The right button is at x 183 of the horizontal bar at y 134
            Ui.Click(pane, 190, 142);
            manager.GetVPosition(out x, out y);
            // The right button steps the position by 10 and raises Scrolled once, so the group now
            // shows at pane x 12.
            Assert.Equal(10, x);
            Assert.Equal(1, scrolled);
            Ui.AssertColor(red, Ui.Pixel(pane, 12, 20));
            Assert.NotEqual(red.R, Ui.Pixel(pane, 199, 20).R);   // the content stays inside its view

            manager.SetVPosition(50, 0);
            Assert.Equal(50, manager.hScrollbar.value);
            pane.MouseDown(Ui.Left, new Point(100, 60));
            // A one-finger pan of -30 moves the view 30 further right, from 50 to 80.
            pane.MouseMove(Ui.Left, new Point(100, 60), new PanGesture { Touches = 1, Translation = new Point(-30, 0) });
            manager.GetVPosition(out x, out y);
            Assert.Equal(80, x);
            pane.MouseMove(Ui.Left, new Point(100, 60), new SwipeGesture { Direction = SwipeDirection.Left });
            pane.MouseUp(Ui.Left, new Point(100, 60));
            manager.GetVPosition(out x, out y);
            Assert.Equal(99, x);
            // 202 is the virtual width 400 less the real width 198.
            manager.SetVPosition(202, 0);
            Ui.AssertColor(PColor.Black, pane.PrintToImage().GetPixel(198, 50));   // the outline's right edge at the end
        }

        [Fact]
        public void ScrollViewWithOneBarGivesTheContentTheOtherSide()
        {
            GraphPane pane = Ui.PrintPane();
            ScrollManager manager = new ScrollManager(pane, 0, 0, 200, 150);
            Scroll scroll = new Scroll(manager);
            scroll.SetVSize(100, 400);
            new VScrollbar(manager).Create(2);
            pane.PrintToImage();

            Assert.True(manager.vScrollbar.Visible);
            Assert.Equal(new Rectangle(1, 1, 183, 148), scroll.Rect);
            Assert.Equal(new Rectangle(184, 0, 16, 150), manager.vScrollbar.Rect);
        }
    }
}
