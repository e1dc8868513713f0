/*
 * Holds the numeric state shared by scrollbars: a range from min to max, a visible span view, a
 * current value, and the step size move for the arrow buttons. SetValue keeps value between min
 * and max minus view. SetMinMaxView uses the same fields to decide whether the bar is shown.
 * Activate raises ValueChanged, and also Scrolled on a ScrollManager parent.
 */
using System.Drawing;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
	public class Scrollbar : GraphGroup
	{
		/// <summary>
		/// The draggable part, redrawn on its own by DisplayBar.
		/// </summary>
		public GraphObj bar;
		public long move;
		public long min;
		public long max;
		public long value;
		public long view;
		
		public Scrollbar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int move = 10)
		: base(parent, x, y, width, height)
		{
			bar = null;
			this.move = move;
			min = 0;
			// The defaults allow values from 0 to 299 (max 499 minus view 200).
			max = 499;
			value = 0;
			view = 200;
		}

		public override void DrawPrivate(object dc)
		{
			Rectangle rect;
			GetLocation(out rect);
			PColor background = GetBackground();
			PColor topLeft, bottomRight;
			GetShadeColor(background, out topLeft, out bottomRight);
			Drawer.DrawIF.FillShadowedRect(dc, rect, 1, background, bottomRight, topLeft);
		}

		public  override void SetSize(int width, int height)
		{
			base.SetSize(width, height);
			// Children are laid out again whenever the size changes.
			Arrange();
		}

		public virtual bool Create(int borderWidth)
		{
			// A plain Scrollbar builds no parts. Subclasses add their buttons and bar here.
			return false;
		}

		public override void SetValue(long value)
		{
			this.value = value;
			// The upper limit is applied after the lower one, and min is checked again. With min
			// 0, max 499 and view 200, SetValue(350) gives 299, SetValue(-5) gives 0, and min wins
			// when view is larger than the range.
			if (value < min) {
				this.value = min;
			}
			if (value > max - view) {
				this.value = max - view;
			}
			if (this.value < min) {
				this.value = min;
			}
		}

		public override void Activate()
		{
			if (ValueChanged != null) {
				ValueChanged(this, null);
			}
			if (parent != null && parent is ScrollManager) {
				// Scrolled is raised on the manager, with this scrollbar as the sender.
				if (parent.Scrolled != null) {
					parent.Scrolled(this, null);
				}
			}
		}

		public override void MouseDoubleClick(MouseButtons button, Point point)
		{
			// A double click is treated as one more press, so paging clicks are not lost.
			MouseDown(button, point);
		}
		public virtual void DisplayBar()
		{
			if (bar != null && Visible) {
				bar.Draw();
				bar.Flush();
			}
		}
		public void SetMinMaxView(long min, long max, long view)
		{
			this.min = min;
			this.max = max;
			this.view = view;
			// A bar is hidden when the view covers the whole range or is not positive. For
			// example, max 300, min 0 and view 400 hide it.
			if (this.view >= this.max - this.min || this.view <= 0) {
				Visible = false;
			}
			else {
				Visible = true;
			}
			// Re-applies the current value, since the new range may have moved its limits.
			SetValue(value);
		}
		public long GetValue()
		{
			return value;
		}
	}
}
