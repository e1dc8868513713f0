/*
 * Ties a Scroll content area to a vertical and a horizontal scrollbar. The children fill in the
 * scroll, vScrollbar and hScrollbar fields from their constructors. During layout, SetupScroll
 * passes the content's virtual size and visible size to the bars, which decides whether each bar
 * is shown. Arrange repeats layout until that visibility settles. When a bar is activated, it
 * calls ScrollX or ScrollY here, and those move the content and flush it to the screen.
 */
using System.Drawing;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
	public class ScrollManager : GraphGroup
	{
		public Scroll scroll;
		public VScrollbar vScrollbar;
		public HScrollbar hScrollbar;
		
		/// <summary>
		/// The thickness used for each scrollbar, and the space the content area gives up when that
		/// bar is shown.
		/// </summary>
		protected int buttonSize;
		
		public ScrollManager(
		GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1, int buttonSize = 16, 
		FillMode fillMode = FillMode.FillWithFGTone)
		: base(parent, x, y, width, height, borderWidth, fillMode)
		{
			this.buttonSize = buttonSize;
			scroll = null;
			vScrollbar = null;
			hScrollbar = null;
		}
		
		public override void DrawPrivate(object dc)
		{
			Rectangle rect;
			GetLocation(out rect);
			PColor background = GetBackground();
			PColor topLeft, bottomRight;
			GetShadeColor(background, out topLeft, out bottomRight);
			Drawer.DrawIF.FillShadowedRect(dc, rect, 1, background, bottomRight, bottomRight);
			// When both bars exist and are enabled, the corner between them is filled.
			if (vScrollbar != null && hScrollbar != null && vScrollbar.Enable && hScrollbar.Enable) {
				// The corner is the square where the right column and the bottom row overlap.
				rect.X = rect.Right - vScrollbar.Width;
				rect.Y = rect.Bottom - hScrollbar.Height;
				rect.Width = vScrollbar.Width - 1;
				rect.Height = hScrollbar.Height - 1;
				Drawer.DrawIF.FillShadowedRect(dc, rect, 1, background, bottomRight, bottomRight);
			}
		}
		public override void Arrange()
		{
			bool prevHVisible, prevVVisible;
			// Showing one bar shrinks the content area, and that can make the other bar necessary,
			// or no longer necessary.
			GetScrollbarMode(out prevHVisible, out prevVVisible);
			base.Arrange();

			SetupScroll();
			bool hVisible, vVisible;
			GetScrollbarMode(out hVisible, out vVisible);
			int count = 0;
			// Layout repeats while bar visibility keeps changing. On the fifth extra pass both
			// bars are hidden and a last layout is made, so the loop always ends.
			while (hVisible != prevHVisible || vVisible != prevVVisible) {
				prevHVisible = hVisible;
				prevVVisible = vVisible;
				base.Arrange();
				SetupScroll();
				GetScrollbarMode(out hVisible, out vVisible);
				count++;
				if (count > 4) {
					if (vScrollbar != null) {
						vScrollbar.Visible = false;
					}
					if (hScrollbar != null) {
						hScrollbar.Visible = false;
					}
					base.Arrange();
					return;
				}
			}
		}

		public override void ArrangePrivate()
		{
			long width = Width;
			long height = Height;
			
			long wscrollable = width;
			long hscrollable = height;
            			
			// The content area sits inside the border. On a side with a visible bar, the bar takes
			// the place of the border.
			long wreal = width - borderWidth;
			long hreal = height - borderWidth;
			// With width 200, height 100, border 1, buttonSize 16 and both bars visible, the
			// scroll sits at (1,1) and is 183 by 83. The vertical bar is at x 184 with height 84,
			// and the horizontal bar is at y 84 with width 184.
			if (vScrollbar != null && vScrollbar.Visible) {
				wreal -= buttonSize;
				wscrollable -= buttonSize;
			}
			else {
				wreal -= borderWidth;
			}
			if (hScrollbar != null && hScrollbar.Visible) {
				hreal -= buttonSize;
				hscrollable -= buttonSize;
			}
			else {
				hreal -= borderWidth;
			}

			if (scroll != null) {
				scroll.X = borderWidth;
				scroll.Y = borderWidth;
				scroll.Width = (int)wreal;
				scroll.Height = (int)hreal;
			}
			// Bars are positioned even when hidden, so they are in place as soon as they become
			// visible.
			if (vScrollbar != null) {
				vScrollbar.X = (int)(width - buttonSize);
				vScrollbar.Y = 0;
				vScrollbar.Width = buttonSize;
				vScrollbar.Height = (int)hscrollable;
			}
			if (hScrollbar != null) {
				hScrollbar.X = 0;
				hScrollbar.Y = (int)(height - buttonSize);
				hScrollbar.Width = (int)wscrollable;
				hScrollbar.Height = buttonSize;
			}
		}

        public virtual void ScrollX(long vx)
        {
			if (scroll != null) {
				scroll.ScrollX(vx);
			}
			// The Scroll draws only to the back buffer, so this flush is what shows the new view.
			Flush();
        }
		public virtual void ScrollY(long vy)
		{
			if (scroll != null) {
				scroll.ScrollY(vy);
			}
			Flush();
		}
		public void SetupScroll()
		{
			if (scroll != null) {
				// The view point is re-clamped first because the content area may have just been
				// resized.
				scroll.SetVPosition(scroll.viewPointX, scroll.viewPointY);
				if (vScrollbar != null) {
					// The range is the virtual height and the view is the visible height.
					// SetMinMaxView hides the bar when everything fits.
					vScrollbar.SetMinMaxView(0, scroll.vsizeY, scroll.Height);
					vScrollbar.SetValue(scroll.viewPointY);
				}
				if (hScrollbar != null) {
					hScrollbar.SetMinMaxView(0, scroll.vsizeX, scroll.Width);
					hScrollbar.SetValue(scroll.viewPointX);
				}
			}
		}
		public void SetVPosition(long x, long y)
		{
			if (scroll != null) {
				scroll.SetVPosition(x, y);
			}
			if (hScrollbar != null) {
				// The bars clamp these values with their own ranges.
				hScrollbar.SetValue(x);
			}
			if (vScrollbar != null) {
				vScrollbar.SetValue(y);
			}
		}
		public void GetVPosition(out long x, out long y)
		{
			// Unlike GetVSize and GetRSize, this expects scroll to be set.
			x = scroll.viewPointX;
			y = scroll.viewPointY;
		}
		public void GetVSize(out long width, out long height)
		{
			if (scroll != null) {
				width = scroll.vsizeX;
				height = scroll.vsizeY;
			}
			else {
				width = 0;
				height = 0;
			}
		}
		public void GetRSize(out long width, out long height)
		{
			if (scroll != null) {
				width = scroll.Width;
				height = scroll.Height;
			}
			else {
				width = 0;
				height = 0;
			}
		}
		public void SetButtonSize(int size = 16)
		{
			buttonSize = size;	
		}
		void GetScrollbarMode(out bool hVisible, out bool vVisible)
		{
			// A missing bar counts as hidden.
			hVisible = false;
			vVisible = false;
			if (hScrollbar != null) {
				hVisible = hScrollbar.Visible;
			}
			if (vScrollbar != null) {
				vVisible = vScrollbar.Visible;
			}
		}
	}
}
