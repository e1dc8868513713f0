/*
 * Drags splitters on a print-mode pane and checks that each move resizes the groups on both sides,
 * within bounds set by the two margin arguments. Going by the results, the first margin is the
 * least size the group before must keep, and the second is the least size of the group after.
 */
using System.Drawing;
using MelviRix.Graph.Core.UI;
using MelviRix.Platform;
using Xunit;

namespace MelviRix.Graph.Core.Tests
{
    public class SplitterTests
    {
        [Fact]
        public void DraggingASplitterResizesItsNeighboursWithinTheirMargins()
        {
            GraphPane pane = Ui.PrintPane(250, 250);
            GraphGroup frame = new GraphGroup(pane, 0, 10, 250, 240);
            GraphGroup left = new GraphGroup(frame, 0, 0, 100, 50, 1, FillMode.FILL);
            HSplitter across = new HSplitter(frame, 100, 0, 6, 50, 1, 20, 30);
            GraphGroup right = new GraphGroup(frame, 106, 0, 100, 50, 1, FillMode.FILL);
            GraphGroup top = new GraphGroup(frame, 0, 100, 100, 50, 1, FillMode.FILL);
            new VSplitter(frame, 0, 150, 100, 6, 1, 20, 30);
            GraphGroup bottom = new GraphGroup(frame, 0, 156, 100, 50, 1, FillMode.FILL);
            pane.PrintToImage();

            // The frame sits at y 10, so pane y 25 is frame y 15. Moving from x 103 to 63 shifts
            // the splitter by -40, which shrinks the left group to 60 and widens the right one to
            // 140 at x 66.
            pane.MouseDown(Ui.Left, new Point(103, 25));
            pane.MouseMove(Ui.Left, new Point(63, 25));
            Assert.Equal(60, left.Width);
            Assert.Equal(60, across.X);
            Assert.Equal(new Rectangle(66, 0, 140, 50), right.Rect);

            // The outline of a further move to x 53, drawn white over the left group
            Assert.NotEqual(255, Ui.Pixel(pane, 51, 25).B);
            across.DragDraw(pane.backDC, new Point(53, 25));
            Ui.AssertColor(PColor.White, Ui.Pixel(pane, 50, 25));
            Ui.AssertColor(PColor.White, Ui.Pixel(pane, 52, 25));
            pane.MouseUp(Ui.Left, new Point(63, 25));

            pane.MouseDown(Ui.Left, new Point(50, 163));
            // The press at y 163 falls inside the vertical splitter's band at 160 to 166. The 47
            // px move is cut to 20 because the 50 px bottom group must keep its 30 margin, leaving
            // 70 above and 30 below.
            pane.MouseMove(Ui.Left, new Point(50, 210));
            pane.MouseUp(Ui.Left, new Point(50, 210));
            Assert.Equal(70, top.Height);
            Assert.Equal(new Rectangle(0, 176, 100, 30), bottom.Rect);
        }

        [Fact]
        public void MarginsBoundTheMoveAndAMissingNeighbourAllowsNone()
        {
            GraphGroup parent = new GraphGroup();
            new GraphGroup(parent, 0, 0, 100, 50);
            HSplitter between = new HSplitter(parent, 100, 0, 6, 50, 1, 20, 30);
            new GraphGroup(parent, 106, 0, 100, 50);
            HSplitter last = new HSplitter(parent, 206, 0, 6, 50, 1, -5, -5);

            int min = 1, max = 1;
            // min and max start at 1 and are overwritten. For the middle splitter they become
            // -(100 - 20) and 100 - 30.
            between.GetMinMaxOffset(ref min, ref max);
            Assert.Equal(-80, min);
            Assert.Equal(70, max);
            last.GetMinMaxOffset(ref min, ref max);
            Assert.Equal(-100, min);
            Assert.Equal(0, max);
            Assert.Equal(-100, last.GetOffset(new Point(0, 0), new Point(150, 0), min, max));
        }
    }
}
