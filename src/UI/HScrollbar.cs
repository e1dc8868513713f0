/*
 * Builds a horizontal scrollbar from a left button, a right button and a draggable bar. It lays
 * them out in a row and forwards value changes to a ScrollManager parent. The constructor
 * registers the scrollbar with that parent, and Create adds the child parts.
 */
using MelviRix.Platform;

namespace MelviRix.Graph.Core.UI
{
	public class HScrollbar : Scrollbar
	{
		public GraphObj buttonLeft;
		public GraphObj buttonRight;
		
		public HScrollbar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int move = 10)
		: base(parent, x, y, width, height, move)
		{
			// The manager finds its horizontal bar through this field, for layout and for gesture
			// scrolling.
			if (parent != null && parent is ScrollManager) {
				((ScrollManager)parent).hScrollbar = this;
			}
			buttonLeft = null;
			buttonRight = null;
		}
		public  override bool Create(int borderWidth)
		{
			ScrollRightButton right = new ScrollRightButton(this, 0, 0, 0, 0, borderWidth, 50);
			ScrollLeftButton left = new ScrollLeftButton(this, 0, 0, 0, 0, borderWidth, 50);
			HBar bar = new HBar(this, 0, 0, 0, 0, borderWidth);

			return (right != null && left != null && bar != null);
		}

		public  override void ArrangePrivate()
		{
			// Buttons are square and fill the height minus a 1-pixel inset at the top and bottom.
			int buttonSize = Height - 2;
			int x = 1;
			int width = Width - 2;

			// With Width 200 and Height 16, buttonSize is 14. The left button sits at x 1, the
			// right button at 185, and the bar at x 15 with width 200-2-28 = 170.
			if (buttonLeft != null) {
				buttonLeft.X = 1;
				buttonLeft.Y = 1;
				buttonLeft.Width = buttonSize;
				buttonLeft.Height = buttonSize;
				x += buttonSize;
				width -= buttonSize;
			}
			if (buttonRight != null) {
				buttonRight.X = Width - buttonSize - 1;
				buttonRight.Y = 1;
				buttonRight.Width = buttonSize;
				buttonRight.Height = buttonSize;
				width -= buttonSize;
			}

			// On very narrow bars the two buttons can use up more than the width, so this keeps
			// the bar width from going negative.
			width = (width > 0) ? width : 0;

			if (bar != null) {
				bar.X = x;
				bar.Y = 1;
				bar.Width = width;
				bar.Height = buttonSize;
			}
		}

		public  override void Activate()
		{
			if (parent != null && parent is ScrollManager) {
				((ScrollManager)parent).ScrollX(value);
			}
			base.Activate();
		}

		public  override void DisplayBar()
		{
			base.DisplayBar();
			// Buttons are redrawn with the bar so all three parts match after a value change.
			// Nothing is drawn while the scrollbar is hidden.
			if (buttonLeft != null && Visible) {
				buttonLeft.Draw();
				buttonLeft.Flush();
			}
			if (buttonRight != null && Visible) {
				buttonRight.Draw();
				buttonRight.Flush();
			}
		}

	}
}
