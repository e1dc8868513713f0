/*
 * Base behaviour for scrollbar arrow buttons. A press takes one step at once, and a Scroll timer
 * repeats the step every proceedInterval milliseconds until release. Subclasses give the step in
 * Activate and draw the normal look (DrawStatusA) and the pressed look (DrawStatusB).
 */
using System.Drawing;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
	public class ScrollButton : Button
	{
		protected int proceedInterval;

		public ScrollButton(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 2, int proceedInterval = 50)
		: base(parent, x, y, width, height, borderWidth)
		{
			this.proceedInterval = proceedInterval;
		}
		public override void DrawPrivate(object dc)
		{
			// The pressed look is shown only while the parent reports this button as its current
			// target.
			if (Enable && parent != null && parent.GetTarget() == this) {
				DrawStatusB(dc);
			}
			else {
				DrawStatusA(dc);
			}
		}
		public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
		{
			if (Enable) {
				base.MouseDown(button, point, gesture);
				// Takes the first step at once, and the timer then repeats it.
				Activate();
				SetTimer(TimerType.Scroll, proceedInterval);
			}
		}
		public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
		{
			if (Enable) {
				object bdc = BackDC();
				object dc = DC();
				
				// Both contexts are saved because clipping changes them. The normal look is drawn
				// off-screen and then copied out, so the screen does not flicker.
				Drawer.DrawIF.SaveState(dc);
				Drawer.DrawIF.SaveState(bdc);
				
				Clip(bdc);
				DrawStatusA(bdc);
				
				Clip(dc);
				Flush(dc, bdc);
				Drawer.DrawIF.RestoreState(bdc);
				Drawer.DrawIF.RestoreState(dc);

				buttonDown = false;
			}		
			// The timer is stopped even when the button is disabled, so auto-repeat can't outlive
			// the press.
			KillTimer(TimerType.Scroll);
		}
		/// <summary>
		/// Left empty, so moving the pointer while pressed neither cancels nor restarts the repeat.
		/// </summary>
		public  override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
		{
		}
		public override void OnTimer(TimerType type)
		{
			if (Enable && type == TimerType.Scroll) {
				Activate();
			}
		}
	}
}
