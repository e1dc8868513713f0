/*
 * A vertical scrollbar made of only a bar, with no arrow buttons. Create builds a single VBar
 * child at zero size. ArrangePrivate then sizes the scrollbar's bar, when it is set, to fill the
 * scrollbar inside a one-pixel margin on every side.
 */
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    //--- SimpleVScrollbar Class-----
    public class SimpleVScrollbar : VScrollbar
    {
        // Constructor
        public SimpleVScrollbar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0,
                                int move = 10)
            : base(parent, x, y, width, height, move)
        {
        }

        // Creates elements of scrollbar.
        public override bool Create(int borderWidth)
        {
            // Does not create Button.

            // create the bar
            GraphObj bar = new VBar(this, 0, 0, 0, 0, borderWidth);

            return (bar != null);
        }

        // Arrangements elements of scrollbar.
        public override void ArrangePrivate()
        {
            int width = Width - 2;
            int barTop = 1;
            int barHeight = Height - 2;
            // The clamp keeps the bar height from going negative when the scrollbar is 2 px tall
            // or less; a height of 1 gives 0, not -1.
            barHeight = barHeight > 0 ? barHeight : 0;
            if (bar != null)
            {
                bar.X = 1;
                bar.Y = barTop;
                bar.Width = width;
                bar.Height = barHeight;
            }
        }
    }
}
