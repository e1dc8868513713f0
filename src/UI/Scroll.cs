/*
 * Holds a viewport over a virtual surface of size vsizeX by vsizeY. viewPointX and viewPointY give
 * the top-left corner shown inside the real area. Its ScrollManager parent moves the view through
 * ScrollX and ScrollY. Pan and swipe gestures go through the manager's scrollbars, so values are
 * clamped and events fire through the normal scrollbar path.
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;


namespace MelviRix.Graph.Core.UI
{
	public class Scroll : GraphGroup
	{
		/// <summary>
		/// Top-left corner of the visible region in virtual coordinates.
		/// </summary>
		public long viewPointX;
		public long viewPointY;
		/// <summary>
		/// Size of the whole virtual surface. Zero means there is no content.
		/// </summary>
		public long vsizeX;
		public long vsizeY;

		public Scroll(GraphObj parent = null)
		: base(parent)
		{
			Initialize();
			// The manager reaches its content through this field, for layout and for scrolling.
			if (parent != null && parent is ScrollManager) {
				((ScrollManager)parent).scroll = this;
			}
		}
		public override void DrawPrivate(object dc)
		{
			Rectangle rect;
			GetLocation(out rect);
			DrawIF.FillRectangle(dc, PColor.Gray, rect);
			if (vsizeX > 0 && vsizeY > 0) {
				long rx, ry;
				// Virtual (0,0) maps to minus the view point. With view (30,10), the content
				// rectangle starts 30 pixels left and 10 pixels above this object's corner.
				VtoR(0, 0, out rx, out ry);
				Rectangle vRect = new Rectangle((int)rx, (int)ry, (int)vsizeX, (int)vsizeY);
				vRect.Offset(rect.Location);
				DrawIF.FillShadowedRect(dc, vRect, 1, PColor.DarkGray, PColor.LightGray, PColor.Black);
			}
		}

		public override Point Transformation()
		{
			// The result is the view origin minus this object's location. For example, view (50,0)
			// with X 10 and Y 20 gives (40,-20).
			Point point = new Point((int)viewPointX, (int)viewPointY);
			point.Offset(-X, -Y);
			return point;
		}

		public virtual void SetVSize()
		{
			vsizeX = Width;
			vsizeY = Height;
		}
		public virtual void ScrollX(long vx)
		{
			// ScrollX and ScrollY do not clamp and only draw into the back buffer. The manager's
			// Flush puts the result on screen.
			object dc = BackDC();
			viewPointX = vx;
			Draw(dc);
		}
		public virtual void ScrollY(long vy)
		{
			object dc = BackDC();
			viewPointY = vy;
			Draw(dc);
		}
		public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
		{
			if (gesture != null) {
				if (gesture is PanGesture) {
					PanScroll((PanGesture)gesture);
				}
				else if (gesture is SwipeGesture) {
					SwipeScroll((SwipeGesture)gesture);
				}
			}
			else {
				base.MouseMove(button, point, gesture);
			}
		}

		public void SetVPosition(long vx, long vy)
		{
			viewPointX = vx;
			viewPointY = vy;
			long rwidth = Width;
			long rheight = Height;
			// The upper limit is checked before the lower one, so 0 wins when the content is
			// smaller than the real area. For example, vsizeX 1000 with Width 300 and vx 800 gives
			// 700.
			if (viewPointX > vsizeX - rwidth) {
				viewPointX = vsizeX - rwidth;
			}
			if (viewPointX < 0) {
				viewPointX = 0;
			}
			if (viewPointY > vsizeY - rheight) {
				viewPointY = vsizeY - rheight;
			}
			if (viewPointY < 0) {
				viewPointY = 0;
			}
		}
		public void SetVSize(long vsizeX, long vsizeY)
		{
			this.vsizeX = vsizeX;
			this.vsizeY = vsizeY;
		}
		public void VtoR(long vpx, long vpy, out long rpx, out long rpy)
		{
			rpx = vpx - viewPointX;
			rpy = vpy - viewPointY;
		}
		public void RtoV(long rpx, long rpy, out long vpx, out long vpy)
		{
			vpx = rpx + viewPointX;
			vpy = rpy + viewPointY;
		}
		public void Initialize()
		{
			viewPointX = 0;
			viewPointY = 0;
			vsizeX = 0;
			vsizeY = 0;
		}
		
		void PanScroll(PanGesture pan)
		{
			if (parent != null && parent is ScrollManager) {
				HScrollbar hScrollbar = ((ScrollManager)parent).hScrollbar;
				VScrollbar vScrollbar = ((ScrollManager)parent).vScrollbar;
				if (pan.Touches >= 1) {
					if (pan.Translation.X != 0 || pan.Translation.Y != 0) {
						if (hScrollbar != null) {					
							if (pan.Translation.X != 0) {
								// The translation is subtracted, so the content follows the
								// finger.
								hScrollbar.SetValue(hScrollbar.value - pan.Translation.X);
								hScrollbar.DisplayBar();
								hScrollbar.Activate();
							}
						}
						if (vScrollbar != null) {
							if (pan.Translation.Y != 0) {
								vScrollbar.SetValue(vScrollbar.value - pan.Translation.Y);
								vScrollbar.DisplayBar();
								vScrollbar.Activate();
							}
						}
					}
				}
			}
		}

		void SwipeScroll(SwipeGesture swipe)
		{
			if (parent != null && parent is ScrollManager) {
				HScrollbar hScrollbar = ((ScrollManager)parent).hScrollbar;
				VScrollbar vScrollbar = ((ScrollManager)parent).vScrollbar;
				// Each swipe moves a tenth of a view. The else-if chain handles only one direction
				// per swipe, checking horizontal before vertical.
				if (hScrollbar != null && swipe.Direction == SwipeDirection.Left) {					
					hScrollbar.SetValue(hScrollbar.value + hScrollbar.view / 10);
					hScrollbar.DisplayBar();
					hScrollbar.Activate();
				}
				else if (hScrollbar != null && swipe.Direction == SwipeDirection.Right) {					
					hScrollbar.SetValue(hScrollbar.value - hScrollbar.view / 10);
					hScrollbar.DisplayBar();
					hScrollbar.Activate();
				}
				else if (vScrollbar != null && swipe.Direction == SwipeDirection.Up) {					
					vScrollbar.SetValue(vScrollbar.value + vScrollbar.view / 10);
					vScrollbar.DisplayBar();
					vScrollbar.Activate();
				}
				else if (vScrollbar != null && swipe.Direction == SwipeDirection.Down) {					
					vScrollbar.SetValue(vScrollbar.value - vScrollbar.view / 10);
					vScrollbar.DisplayBar();
					vScrollbar.Activate();
				}
			}
		}
	}
}
