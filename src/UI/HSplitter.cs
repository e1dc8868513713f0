/*
 * Lets the user drag a vertical divider left or right between two siblings. The previous sibling
 * grows and the next one shrinks by the same amount. GetMinMaxOffset limits the drag so each side
 * keeps its margin. GetOffset clamps the mouse delta, CalcDragLocation uses it for the drag
 * preview, and AdjustLocation applies the final offset to all three objects.
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
	public class HSplitter : Splitter
	{
		public HSplitter(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1, int prevMargin = -1, int nextMargin = -1)
		: base(parent, x, y, width, height, borderWidth, prevMargin, nextMargin)
		{
			BackColor = PColor.LightBlue;
		}

		public override void OnEnter(Point point)
		{
			if (Visible && Enable) {
				GetPane().SetCursor(CursorType.HSplitter);
			}
			base.OnEnter();
		}

		public override void DrawSplitter(object dc, bool active)
		{
			DrawIF.SaveState(dc);
			Clip(dc);
			Rectangle rect;
			GetLocation(out rect);

			PColor background = GetBackground();
			DrawIF.FillRectangle(dc, background, rect);

			DrawIF.RestoreState(dc);
		}

		/// <summary>
		/// The limits are offsets from the current position. For example, prev width 120 with
		/// prevMargin 20 gives min -100, and next width 80 with nextMargin 10 gives max 70. A
		/// missing neighbour blocks movement toward that side.
		/// </summary>
		public override void GetMinMaxOffset(ref int min, ref int max)
		{
			GraphObj next = GetNext();
			GraphObj prev = GetPrev();
			if (next != null) {
				int width = next.Width;
				// A negative margin, such as the constructor default of -1, is stored back as 0.
				nextMargin = (nextMargin >= 0) ? nextMargin : 0;
				max = width - nextMargin;
				max = (max > 0) ? max : 0;
			}
			else {
				max = 0;
			}
			if (prev != null) {
				int width = prev.Width;
				prevMargin = (prevMargin >= 0) ? prevMargin : 0;
				min = prevMargin - width;
				min = (min < 0) ? min : 0;
			}
			else {
				min = 0;
			}
		}
		public override int GetOffset(Point current, Point first, int min, int max)
		{
			// Only horizontal movement counts. The delta is clamped to max first and then to min,
			// so min wins if the two limits cross.
			int offset = current.X - first.X;
			offset = (offset < max) ? offset : max;
			offset = (offset > min) ? offset : min;
			return offset;
		}
		public override void CalcDragLocation(Point point, ref Rectangle rect)
		{
			int min = 0, max = 0;
			GetMinMaxOffset(ref min, ref max);
			// dragPoint is the press point that the delta is measured from.
			int offset = GetOffset(point, dragPoint, min, max);
			GetLocation(out rect);
			rect.Offset(offset, 0);
		}
		public override void AdjustLocation(int offset)
		{
			GraphObj next = GetNext();
			GraphObj prev = GetPrev();
			// The next sibling's left edge and the prev sibling's right edge move by the same
			// offset. The combined width of the pair stays the same.
			if (offset != 0) {
				if (next != null) {
					Rectangle nRect;
					nRect = next.Rect;
					nRect.X += offset;
					nRect.Width -= offset;
					next.Rect = nRect;
				}
				if (prev != null) {
					Rectangle pRect;
					pRect = prev.Rect;
					pRect.Width += offset;
					prev.Rect = pRect;
				}
				Rectangle rect;
				rect = Rect;
				rect.Offset(offset, 0);
				Rect = rect;
			}

		}


	}
}
