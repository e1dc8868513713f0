/*
 * Draws and drives the rightward arrow button of a horizontal scrollbar. The constructor links it
 * into an HScrollbar parent as that parent's buttonRight. Activate moves the parent scrollbar's
 * value forward by its move amount, redraws the bar, forwards activation to the scrollbar and then
 * raises Activated. The two public draw overrides clip, read the location and colors, and hand off
 * to private helpers: one paints a bordered button with a light-blue arrow, the other a flat
 * shaded box with a black arrow. Colors come from the parent whenever there is one.
 */
using System;
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    public class ScrollRightButton : ScrollButton
    {
        // Constructor
        public ScrollRightButton(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0,
                                 int borderWidth = 2, int proceedInterval = 50)
            : base(parent, x, y, width, height, borderWidth, proceedInterval)
        {
            // The back-reference lets the HScrollbar reach this button through its buttonRight
            // field; any other parent gets no link.
            if (parent != null && parent is HScrollbar)
                ((HScrollbar)parent).buttonRight = this;
        }

        // draws by processing commands of Graphic Driver.
        public override void DrawStatusA(Object dc)
        {
            // get clipping
            Clip(dc);

            Rectangle rect;
            GetLocation(out rect);
            PColor topLeft, bottomRight;
            // Border shades are derived from the foreground, which itself comes from the parent
            // when one is present.
            GetShadeColor(GetForeground(), out topLeft, out bottomRight);
            DrawStatusA(dc, rect, borderWidth, GetBackground(), topLeft, bottomRight);
        }

        public override void DrawStatusB(Object dc)
        {
            // get clipping
            Clip(dc);

            Rectangle rect;
            GetLocation(out rect);
            DrawStatusB(dc, rect, GetBackground());
        }

        public override void Activate()
        {
            if (parent != null && parent is Scrollbar)
            {
                Scrollbar scrollbar = (Scrollbar)parent;
                // A right step moves forward: with value 40 and move 10 the scrollbar is asked to
                // take 50. No bound is checked here, so any limit is up to SetValue.
                long value = scrollbar.value + scrollbar.move;
                scrollbar.SetValue(value);
                scrollbar.DisplayBar();
                scrollbar.Activate();
            }
            // The event is raised even when the parent is not a Scrollbar, and after any scroll
            // has already been applied.
            if (Activated != null)
                Activated(this, null);
        }

        public override PColor GetForeground()
        {
            // The Gray starting value is always overwritten; the parent's color wins so the button
            // matches its scrollbar.
            PColor color = PColor.Gray;
            if (parent != null)
                color = parent.GetForeground();
            else
                color = base.GetForeground();
            return (color);
        }

        public override PColor GetBackground()
        {
            PColor color = PColor.Gray;
            if (parent != null)
                color = parent.GetBackground();
            else
                color = base.GetBackground();
            return (color);
        }

        private void DrawStatusA(Object dc, Rectangle rect, int borderWidth, 
                                 PColor background, PColor topLeft, PColor bottomRight)
        {
            // The button body is painted first so that the arrow polygon lands on top of it.
            Button.DrawButton(dc, rect, borderWidth, background, topLeft, bottomRight);
            Point[] points = new Point[3];
            int width = rect.Width;
            int height = rect.Height;
            // The arrow is sized from the shorter side so it stays inside non-square buttons. For
            // a 16x20 rect, size is 16, giving a tip 4 px right of centre and a base 4 px left and
            // 4 px above and below.
            int size = width <= height ? width : height;
            int centerX = (rect.Left + rect.Right) / 2;
            int centerY = (rect.Top + rect.Bottom) / 2;
            // The points form a right-pointing triangle, with the tip on the centre row and both
            // base corners sharing one X to its left.
            points[0].X = centerX + (int)(size * 0.25);
            points[0].Y = centerY;
            points[1].X = centerX - (int)(size * 0.25);
            points[1].Y = centerY - (int)(size * 0.3);
            points[2].X = points[1].X;
            points[2].Y = centerY + (int)(size * 0.3);
            DrawIF.FillPolygon(dc, PColor.LightBlue, points);
            DrawIF.DrawPolygon(dc, PColor.Black, points, 1);
        }

        private void DrawStatusB(Object dc, Rectangle rect, PColor background)
        {
            // One dark shade is used for both edges, so this state has no light top-left
            // highlight, unlike the bordered state.
            PColor bottomRight = GetDarkColor(background);
            DrawIF.FillShadowedRect(dc, rect, 1, background, bottomRight, bottomRight);
            Point[] points = new Point[3];
            int width = rect.Width;
            int height = rect.Height;
            int size = width <= height ? width : height;
            int centerX = (rect.Left + rect.Right) / 2;
            int centerY = (rect.Top + rect.Bottom) / 2;
            points[0].X = centerX + (int)(size * 0.25);
            points[0].Y = centerY;
            points[1].X = centerX - (int)(size * 0.25);
            points[1].Y = centerY - (int)(size * 0.3);
            points[2].X = points[1].X;
            points[2].Y = centerY + (int)(size * 0.3);
            DrawIF.FillPolygon(dc, PColor.Black, points);
            DrawIF.DrawPolygon(dc, PColor.Black, points, 1);
        }
    }
}
