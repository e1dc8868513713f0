/*
 * A scrollbar arrow button that raises its parent's value by one move step for each activation. It
 * draws a downward triangle, raised with a light blue fill or flat and black when pressed. The
 * constructor registers the button with a VScrollbar parent. Activate clamps the new value through
 * the scrollbar, redraws it, and lets it notify its listeners.
 */
using System.Drawing;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
	public class ScrollDownButton : ScrollButton
	{
		public ScrollDownButton(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 2, int proceedInterval = 50)
		: base(parent, x, y, width, height, borderWidth, proceedInterval)
		{
			// The VScrollbar keeps a reference to this button under the name buttonDown.
			if (parent != null && parent is VScrollbar) {
				((VScrollbar)parent).buttonDown = this;
			}
		}
		public override void DrawStatusA(object dc)
		{	
			Clip(dc);
			Rectangle rect;
			GetLocation(out rect);
			PColor topLeft, bottomRight;
			GetShadeColor(GetForeground(), out topLeft, out bottomRight);
			DrawStatusA(dc, rect, borderWidth, GetBackground(), topLeft, bottomRight);
		}
		public override void DrawStatusB(object dc)
		{		
			Clip(dc);
			Rectangle rect;
			GetLocation(out rect);
			DrawStatusB(dc, rect, GetBackground());
		}

		public  override void Activate()
		{
			if (parent != null && parent is Scrollbar) {
				Scrollbar scrollbar = (Scrollbar)parent;
				// Going down means a larger value. SetValue clamps it, so holding the button at
				// the end has no further effect.
				long value = scrollbar.value + scrollbar.move;
				scrollbar.SetValue(value);
				scrollbar.DisplayBar();
				scrollbar.Activate();
			}
			// Raised after the scrollbar update, so handlers see the new value.
			if (Activated != null) {
				Activated(this, null);
			}
		}

		public override PColor GetForeground()
		{
			// Arrow buttons take their colours from the scrollbar so they match it.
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
		void DrawStatusA(object dc, Rectangle rect, int borderWidth, PColor background, PColor topLeft, PColor bottomRight)
		{		
			// The triangle is sized from the shorter side of the rectangle. For a 14x14 rectangle
			// at the origin, the centre is (7,7) and size is 14. The tip is at (7,10) and the base
			// runs from (3,4) to (11,4), since 0.25 and 0.3 of 14 are truncated to 3 and 4.
			Button.DrawButton(dc, rect, borderWidth, background, topLeft, bottomRight);
			Point [] points = new Point[3];
			int width = rect.Width;
			int height = rect.Height;
			int size = (width <= height) ? width : height;
			int xc = (rect.Left + rect.Right) / 2;
			int yc = (rect.Top + rect.Bottom) / 2;
			points[0].X = xc;
			points[0].Y = yc + (int)(size * 0.25);
			points[1].X = xc - (int)(size * 0.3);
			points[1].Y = yc - (int)(size * 0.25);
			points[2].X = xc + (int)(size * 0.3);
			points[2].Y = points[1].Y;

			Drawer.DrawIF.FillPolygon(dc, PColor.LightBlue, points);
			Drawer.DrawIF.DrawPolygon(dc, PColor.Black, points, 1);
		}		
		void DrawStatusB(object dc, Rectangle rect, PColor background)
		{	
			// The pressed look uses one darker colour for both bevel edges, so the button appears
			// flat and sunken. The arrow is the same shape but filled black.
			PColor topLeft = GetDarkColor(background);
			PColor bottomRight = topLeft;
			Drawer.DrawIF.FillShadowedRect(dc, rect, 1, background, bottomRight, topLeft);
			Point [] points = new Point[3];
			int width = rect.Width;
			int height = rect.Height;
			int size = (width <= height) ? width : height;
			int xc = (rect.Left + rect.Right) / 2;
			int yc = (rect.Top + rect.Bottom) / 2;
			points[0].X = xc;
			points[0].Y = yc + (int)(size * 0.25);
			points[1].X = xc - (int)(size * 0.3);
			points[1].Y = yc - (int)(size * 0.25);
			points[2].X = xc + (int)(size * 0.3);
			points[2].Y = points[1].Y;

			Drawer.DrawIF.FillPolygon(dc, PColor.Black, points);
			Drawer.DrawIF.DrawPolygon(dc, PColor.Black, points, 1);
		}
	}
}
