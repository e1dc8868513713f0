/*
 * The movable box of a scrollbar. It sorts a track position into the area before it, on it or
 * after it, turns a track offset into a scroll value, and on each UIBarTimer tick pages the parent
 * Scrollbar toward a target. where, clickPos and targetPos are static, so all bars share one press
 * state. The constructor registers the bar with a Scrollbar parent, and OnTimer and CalcValue both
 * read that parent's value, view, min and max.
 */
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    public class Bar : GraphObj
    {
        /// <summary>
        /// The area chosen by the last press, shared by every Bar instance; OnTimer acts only on
        /// NextPage and PrevPage.
        /// </summary>
        public static AreaType where = AreaType.None;
        protected static long clickPos = 0;
        protected static long targetPos = 0;

        protected static PColor foreground = PColor.Gray;
        protected static PColor background = PColor.DarkGray;
        protected static PColor topLeft = GetLightColor(PColor.Gray);
        protected static PColor bottomRight = GetDarkColor(PColor.Gray);

        protected int borderWidth;
        /// <summary>
        /// Start and length of the box along the track, in the same units as the pos passed to
        /// Where.
        /// </summary>
        protected long position;
        protected long size;
        protected bool active;

        public Bar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 2)
            : base(parent, x, y, width, height)
        {
            this.borderWidth = borderWidth;
            position = 0;
            size = 0;
            active = false;

            // Stores itself in the parent so the Scrollbar can reach its bar.
            if (parent != null && parent is Scrollbar)
            {
                ((Scrollbar) parent).bar = this;
            }
        }

        public override void OnTimer(TimerType type)
        {
            if (type == TimerType.UIBarTimer)
            {
                // The cast assumes the bar's parent is a Scrollbar.
                Scrollbar scrollbar = (Scrollbar) parent;
                switch (where)
                {
                    default:
                        return;
                    case AreaType.NextPage:
                    {
                        // Moves one view forward without passing targetPos. For example, value 10,
                        // view 30 and target 25 gives 40, which is clamped to 25.
                        long value = scrollbar.value + scrollbar.view;
                        value = (value < targetPos) ? value : targetPos;
                        scrollbar.SetValue(value);
                        scrollbar.DisplayBar();
                        scrollbar.Activate();
                        return;
                    }
                    case AreaType.PrevPage:
                    {
                        // Moves one view back without going below targetPos. For example, value
                        // 50, view 30 and target 35 gives 20, which is raised to 35.
                        long value = scrollbar.value - scrollbar.view;
                        value = (value > targetPos) ? value : targetPos;
                        scrollbar.SetValue(value);
                        scrollbar.DisplayBar();
                        scrollbar.Activate();
                        return;
                    }
                    case AreaType.ScrollBox:
                        break;
                    case AreaType.None:
                        break;
                }
            }
        }

        public override PColor GetBackground()
        {
            // Uses the parent's back color whenever a parent exists, so the bar blends into its
            // track.
            PColor color = BackColor;

            if (parent != null)
            {
                color = parent.BackColor;
            }

            return color;
        }

        public AreaType Where(long pos)
        {
            AreaType result = AreaType.None;

            // With position 40 and size 20, a pos of 39 gives PrevPage, 40 to 60 gives ScrollBox
            // and 61 gives NextPage. A negative position always gives None.
            if (position >= 0)
            {
                if (pos < position)
                {
                    result = AreaType.PrevPage;
                }

                if (pos >= position && pos <= position + size)
                {
                    result = AreaType.ScrollBox;
                }

                if (pos > position + size)
                {
                    result = AreaType.NextPage;
                }
            }

            return result;
        }

        public long CalcValue(long pos, long size)
        {
            long value = 0;

            if (parent != null && parent is Scrollbar)
            {
                Scrollbar scrollbar = (Scrollbar) parent;
                // The size argument is the track length, so pos over (track minus box length) is
                // the fraction of travel. For example, track 200, box 40 and pos 80 gives 0.5;
                // with min 0, max 1000 and view 100 the value is 450.
                value = (long) (((double) pos/(size - this.size))*(scrollbar.max - scrollbar.min - scrollbar.view)) +
                        scrollbar.min;
            }

            return value;
        }
    }
}
