/*
 * Builds small trees of graph objects under a print-mode pane or a bare group, then checks how the
 * trees are walked, searched, hit-tested, clipped and used as drop targets. Coordinates are local
 * to each parent, so the expected values are sums of offsets down the tree. The list tests use
 * GraphObjList alone, with string RefObj values acting as names. Bin accepts every drop and
 * records it, which gives the drop tests a target whose drops can be seen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MelviRix.Graph.Core.UI;
using Xunit;

namespace MelviRix.Graph.Core.Tests
{
    public class TreeTests
    {
        [Fact]
        public void TreeIsWalkedSearchedAndUpdatedFromAnyObject()
        {
            GraphPane pane = Ui.PrintPane();
            GraphGroup group = new GraphGroup(pane, 10, 20, 100, 80);
            Probe a = new Probe(group, 5, 5, 10, 10) { RefObj = "Alpha" };
            Button b = new Button(group, 30, 5, 10, 10);
            GraphObj hidden = new GraphObj(group, 50, 5, 10, 10) { Visible = false };

            Assert.Same(pane, hidden.GetPane());
            Assert.Same(pane.Container, hidden.GetContainer());
            Assert.Same(group, hidden.GetParent(typeof(GraphGroup)));
            // Counts include the hidden object unless the visible-only form is used: three
            // children, one Button, two visible.
            Assert.Equal(3, group.GetChildNum());
            Assert.Equal(1, group.GetChildNum(typeof(Button)));
            Assert.Equal(2, group.GetVisbileChildNum(typeof(GraphObj)));
            Assert.Equal(1, b.GetChildNo());
            Assert.Equal(0, b.GetChildNo(typeof(Button)));
            Assert.Same(hidden, b.GetNext());
            Assert.Same(a, b.GetPrev());
            Assert.Same(b, group.GetChild(typeof(Button)));
            // Names match without regard to case, so the child named Alpha is found by ALPHA.
            Assert.Same(a, group.children["ALPHA"]);

            // Hit tests take the point in the parent's space
            Assert.Same(b, group.GetSelectedEVChild(new Point(45, 30)));
            Assert.Null(group.GetSelectedEVChild(new Point(65, 30)));
            Assert.Same(hidden, group.GetSelectedChild(new Point(65, 30), false, true));

            Point origin = new Point();
            b.GetOrigin(ref origin);
            Assert.Equal(new Point(10, 20), origin);
            Rectangle location, clip;
            b.GetLocation(out location);
            b.GetClipRect(out clip);
            // The location adds the group's origin (10, 20) to the button's (30, 5). No ancestor
            // is smaller, so the clip equals the location.
            Assert.Equal(new Rectangle(40, 25, 10, 10), location);
            Assert.Equal(location, clip);

            pane.SetScale(true, 1.5, 1.5);
            // At scale 1.5, 7 becomes 10.5, which is truncated to 10.
            Assert.Equal(10, a.ScaledX(7));
            pane.OnUpdate(UpdateType.UpdateData, null);
            // OnUpdate sent to the pane reaches the nested probe.
            Assert.Contains("update UpdateData", a.Log);

            TextWriter console = Console.Out;
            StringWriter dump = new StringWriter();
            // Console output goes to a StringWriter only during Dump and is restored before the
            // assert, so the count covers only the dump's lines.
            Console.SetOut(dump);
            pane.Dump();
            Console.SetOut(console);
            Assert.Equal(5, dump.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);

            group.RemoveGraph(b);
            Assert.Equal(2, group.GetChildNum());
            group.RemoveAllGraph();
            Assert.Equal(0, group.GetChildNum());
        }

        [Fact]
        public void ListMoveClampsTheTargetAndRejectsABadStart()
        {
            GraphObjList list = new GraphObjList();
            for (int i = 0; i < 5; i++)
            {
                list.Add(new GraphObj { RefObj = "n" + i });
            }
            GraphObj second = list[1];

            // Move returns the index where the item lands and clamps an out-of-range target to the
            // ends of the list. A start outside the list returns -1 and moves nothing.
            Assert.Equal(4, list.Move(1, 10));
            Assert.Same(second, list[4]);
            Assert.Equal(0, list.Move(4, -10));
            Assert.Same(second, list[0]);
            Assert.Equal(-1, list.Move(5, 0));
            Assert.Equal(-1, list.Move(-1, 1));
            Assert.Equal(5, list.Count);
        }

        [Fact]
        public void NameLookupSkipsObjectsWithoutAStringNameAndTakesTheFirstMatch()
        {
            GraphObjList list = new GraphObjList();
            GraphObj first = new GraphObj { RefObj = "x" };
            list.Add(new GraphObj { RefObj = 7 });
            list.Add(first);
            list.Add(new GraphObj { RefObj = "X" });

            // The int name is skipped, and lowercase x is the first case-insensitive match, at
            // index 1. "7" finds nothing because 7 is not a string.
            Assert.Equal(1, list.IndexOfName("X"));
            Assert.Same(first, list["X"]);
            Assert.Null(list["7"]);
            Assert.Equal(-1, list.IndexOfName("y"));
        }

        [Fact]
        public void GetChildTakesTheFirstMatchForNoBelowOneAndNullPastTheEnd()
        {
            GraphGroup group = new GraphGroup();
            GraphObj plain = new GraphObj(group);
            Button first = new Button(group);
            Button second = new Button(group);

            // The number counts Buttons only. A number below zero gives the first Button, and 2 is
            // past the second.
            Assert.Same(first, group.GetChild(-2, typeof(Button)));
            Assert.Same(second, group.GetChild(1, typeof(Button)));
            Assert.Null(group.GetChild(2, typeof(Button)));
            // GetPrev and GetNext walk siblings of any type and give null at either end.
            Assert.Same(plain, first.GetPrev());
            Assert.Null(plain.GetPrev());
            Assert.Null(second.GetNext());
            Assert.Null(new GraphGroup().GetChild(typeof(GraphObj)));
        }

        [Fact]
        public void ClipRectIsShrunkToEachAncestorAndEmptyOutsideOne()
        {
            GraphPane pane = Ui.PrintPane();
            GraphGroup outer = new GraphGroup(pane, 10, 10, 100, 100);
            GraphGroup inner = new GraphGroup(outer, 20, 20, 50, 50);
            GraphObj inside = new GraphObj(inner, 5, 5, 10, 10);
            GraphObj across = new GraphObj(inner, 45, 5, 20, 10);
            GraphObj outside = new GraphObj(inner, 100, 5, 10, 10);

            Rectangle rect;
            // The inner group covers pane (30, 30) to (80, 80). inside lands at 35; across starts
            // at 75 and is cut to 5 px by the edge at 80; outside, at 130, leaves nothing.
            inside.GetClipRect(out rect);
            Assert.Equal(new Rectangle(35, 35, 10, 10), rect);
            across.GetClipRect(out rect);
            Assert.Equal(new Rectangle(75, 35, 5, 10), rect);
            outside.GetClipRect(out rect);
            Assert.True(rect.IsEmpty);
        }

        [Fact]
        public void DropSiteIsTheDeepestAcceptingObjectUnderThePointOrNull()
        {
            GraphPane pane = Ui.PrintPane();
            Bin outer = new Bin(pane, 10, 10, 100, 100);
            Bin inner = new Bin(outer, 10, 10, 30, 30);
            GraphObj inOuter = new GraphObj(outer, 50, 50, 20, 20);
            GraphObj onPane = new GraphObj(pane, 120, 0, 20, 20);
            GraphObj src = new GraphObj(pane, 150, 100, 10, 10);

            // The outer bin covers pane 10 to 110 and the inner bin 20 to 50. Each point resolves
            // to the deepest accepting object. Neither the plain object on the pane at (125, 5)
            // nor empty space at (180, 140) has one.
            Assert.Same(inner, src.GetDropSite(new Point(25, 25)));
            Assert.Same(outer, src.GetDropSite(new Point(90, 30)));
            Assert.Same(inOuter, src.GetDropSite(new Point(70, 70)));   // accepts through its parent
            Assert.Null(src.GetDropSite(new Point(125, 5)));
            Assert.Null(src.GetDropSite(new Point(180, 140)));

            // A point local to a nested object is taken in its parent's space
            Assert.Same(inner, inOuter.GetDropSite(new Point(15, 15)));

            inOuter.Drop(src);
            inOuter.PostDrop();
            onPane.Drop(src);
            // The drop on the object inside the outer bin reaches the outer bin. The drop on the
            // object on the pane reaches no bin, and the inner bin gets nothing.
            Assert.Equal(new[] { src }, outer.Dropped);
            Assert.Empty(inner.Dropped);
        }

        /// <summary>
        /// A group that accepts any source as a drop site and keeps each dropped object in Dropped,
        /// in arrival order.
        /// </summary>
        private class Bin : GraphGroup
        {
            public readonly List<GraphObj> Dropped = new List<GraphObj>();

            public Bin(GraphObj parent, int x, int y, int width, int height)
                : base(parent, x, y, width, height)
            {
            }

            public override bool IsDropSite(GraphObj src)
            {
                return true;
            }

            public override void Drop(GraphObj src)
            {
                Dropped.Add(src);
            }
        }
    }
}
