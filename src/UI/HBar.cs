/*
 * Draws and drives the draggable box inside a horizontal scrollbar. It reads min, max, value and
 * view from its HScrollbar parent and turns them into a box width and offset in pixels. Mouse
 * input is turned back into values. A press on the box starts a drag that keeps the grip point. A
 * press beside it pages by one view and starts a repeat timer. Every change goes through the
 * parent's SetValue, DisplayBar and Activate, in that order.
 */
using System.Drawing;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
	public class HBar : Bar
	{
		public HBar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 2)
		: base(parent, x, y, width, height, borderWidth)
		{
			ForeColor = PColor.Gray;
		}

		public  override void DrawPrivate(object dc)
		{
			// Drawing only happens under an HScrollbar parent, because every value used here comes
			// from it.
			if (parent != null && parent is HScrollbar) {
				HScrollbar hScrollbar = (HScrollbar)parent;
				long min = hScrollbar.min;
				long max = hScrollbar.max;
				long value = hScrollbar.value;
				long view = hScrollbar.view;

				PColor background = GetBackground();
				PColor foreground = GetForeground();
				// topLeft and bottomRight are fields kept for the bevel drawn below.
				GetShadeColor(foreground, out topLeft, out bottomRight);
				Rectangle rect;
				GetLocation(out rect);
				Drawer.DrawIF.FillRectangle(dc, background, rect);
				// A value below min fills the whole track with the foreground colour and shows no
				// box.
				if (value >= min) {
					long width = Width;
					// The box width is the visible share of the range times the track width. For
					// example, view 200, min 0, max 499 and width 100 give 200/499*100 = 40
					// pixels.
					size = (long)((double)view / (max - min) * width);
					// Without this floor a very large range would shrink the box until it could no
					// longer be grabbed.
					if (size < 12) {
						size = 12;
					}
					// The offset scales the value over the part of the track the box can travel.
					// Continuing the example, value 150 gives 150/299*(100-40) = 30.
					position = (long)((double)(value - min) / (max - min - view) * (width - size));
					// The 12-pixel floor can push the box past the right edge, so it is pulled
					// back inside.
					if (position + size > width) {
						position = width - size;						
					}
					if (position >= 0) {
						rect.X += (int)position;
						rect.Width = (int)size;
						Drawer.DrawIF.FillShadowedRect(dc, rect, borderWidth, foreground, topLeft, bottomRight);						
					}
				}
				else {
					Drawer.DrawIF.FillRectangle(dc, foreground, rect);
				}
			}
		}

		public  override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
		{
			// The transformation offset is added so the point is in the same space as position and
			// size.
			Point trans = Transformation();
			point.X += trans.X;
			point.Y += trans.Y;

			Scrollbar scrollbar = (Scrollbar)parent;
			
			// This is the value that would centre the box on the click. Paging stops there so the
			// box does not jump past the cursor.
			targetPos = CalcValue(point.X - size / 2, Width);
			where = Where(point.X);
			switch (where) {
			case AreaType.ScrollBox:
				// Keeps the click's offset inside the box so that MouseMove moves the box by its
				// grip point rather than its left edge.
				clickPos = point.X - position;
				active = true;
				break;
			case AreaType.NextPage:
				{
					long v = scrollbar.value + scrollbar.view;
					// Moves one view forward, but no further than the clicked point.
					v = (v < targetPos) ? v : targetPos;
					scrollbar.SetValue(v);
					scrollbar.DisplayBar();
					scrollbar.Activate();
					SetTimer(TimerType.Scroll, 50);
				}
				break;
			case AreaType.PrevPage:
				{
					long v = scrollbar.value - scrollbar.view;
					// Moves one view back, but no further than the clicked point.
					v = (v > targetPos) ? v : targetPos;
					scrollbar.SetValue(v);
					scrollbar.DisplayBar();
					scrollbar.Activate();
					SetTimer(TimerType.Scroll, 50);
				}
				break;
			}
		}
		public  override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
		{
			Point trans = Transformation();
			point.X += trans.X;
			point.Y += trans.Y;

			switch (where) {
			case AreaType.ScrollBox:
				break;
			case AreaType.NextPage:
				break;
			case AreaType.PrevPage:
				break;
			}
			// Stops paging repeats and clears the drag state, so the next MouseMove does nothing
			// until another press.
			KillTimer(TimerType.Scroll);
			where = AreaType.None;
			targetPos = 0;
			active = false;
		}
		public  override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
		{
			Point trans = Transformation();
			point.X += trans.X;
			point.Y += trans.Y;

			Scrollbar scrollbar = (Scrollbar)parent;
			switch (where) {
			case AreaType.ScrollBox:
				{
					// The box's new left edge is the cursor minus the grip offset from MouseDown.
					long v = CalcValue(point.X - clickPos, Width);
					// Unchanged values are skipped, which avoids redraws and events while the
					// value stays the same.
					if (v != scrollbar.value) {
						scrollbar.SetValue(v);
						scrollbar.DisplayBar();
						scrollbar.Activate();
					}
				}
				break;
			case AreaType.NextPage:
				break;
			case AreaType.PrevPage:
				break;
			}
		}

		public override PColor GetForeground()
		{
			// The initial gray is always replaced. The parent's colour wins, so the bar matches
			// its scrollbar.
			PColor foreground = PColor.Gray;
			if (parent != null) {
				foreground = parent.GetForeground();
			}
			else {
				foreground = base.GetForeground();
			}
			return foreground;
		}
		public override PColor GetBackground()
		{
			PColor background = PColor.Gray;
			if (parent != null) {
				background = parent.GetBackground();
			}
			else {
				background = base.GetBackground();
			}
			return background;			
		}
	}
}
