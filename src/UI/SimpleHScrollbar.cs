/*
 * A horizontal scrollbar made of only a bar, with no arrow buttons. Create builds a single HBar
 * child at zero size. ArrangePrivate then sizes the scrollbar's bar, when it is set, to fill the
 * scrollbar inside a one-pixel margin on every side.
 */
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    //--- SimpleHScrollbar Class-----
    public class SimpleHScrollbar : HScrollbar
    {
        // Constructor
        public SimpleHScrollbar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0,
                                int move = 10)
            : base(parent, x, y, width, height, move)
        {
        }

        // Creates elements of scrollbar.
        public override bool Create(int borderWidth)
        {
            // Does not create Button.

            // create the bar
            GraphObj bar = new HBar(this, 0, 0, 0, 0, borderWidth);

            return (bar != null);
        }

        // Arrangements elements of scrollbar.
        public override void ArrangePrivate()
        {
            int height = Height - 2;
            int barLeft = 1;
            int barWidth = Width - 2;
            // The clamp keeps the bar width from going negative when the scrollbar is 2 px wide or
            // less; a width of 1 gives 0, not -1.
            barWidth = barWidth > 0 ? barWidth : 0;
            if (bar != null)
            {
                bar.X = barLeft;
                bar.Y = 1;
                bar.Width = barWidth;
                bar.Height = height;
            }
        }
    }
}
