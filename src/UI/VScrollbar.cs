/*
 * Builds a vertical scrollbar from an up button, a bar and a down button and keeps them in step
 * with its value. The constructor registers it as a ScrollManager parent's vScrollbar. Create then
 * makes the three children, and the up button records itself in buttonUp. ArrangePrivate stacks
 * the children inside a one-pixel frame. Activate passes the current value to the manager's
 * ScrollY before the base activation, and DisplayBar redraws the buttons after the bar.
 */
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    //--- VScrollbar Class -----
    public class VScrollbar : Scrollbar
    {
        public GraphObj buttonUp;
        public GraphObj buttonDown;

        // Constructor
        public VScrollbar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0,
                          int move = 10)
            : base(parent, x, y, width, height, move)
        {
            if (parent != null && parent is ScrollManager)
                ((ScrollManager)parent).vScrollbar = this;
            // Both fields start empty and are filled only when a child button registers itself;
            // ArrangePrivate and DisplayBar skip any that stay null.
            buttonUp = null;
            buttonDown = null;
        }

        // Creates elements of scrollbar.
        public override bool Create(int borderWidth)
        {
            // create the upbutton
            Button upBtn = new ScrollUpButton(this, 0, 0, 0, 0, borderWidth, 50);

            // create the downbutton
            GraphObj downBtn = new ScrollDownButton(this, 0, 0, 0, 0, borderWidth, 50);

            // create the bar
            GraphObj bar = new VBar(this, 0, 0, 0, 0, borderWidth);

            return (upBtn != null && downBtn != null && bar != null);
        }

        // Arrangements elements of scrollbar.
        public override void ArrangePrivate()
        {
            int width = Width - 2;
            int barTop = 1;
            int barHeight = Height - 2;
            if (buttonUp != null)
            {
                buttonUp.X = 1;
                buttonUp.Y = 1;
                buttonUp.Width = width;
                buttonUp.Height = width;
                // The buttons are square, using the inner width as their height. With Width 18 and
                // Height 200, width is 16, the up button spans y 1 to 16 and the bar starts at 17.
                barTop += width;
                barHeight -= width;
            }
            if (buttonDown != null)
            {
                buttonDown.X = 1;
                buttonDown.Y = Height - width - 1;
                buttonDown.Width = width;
                buttonDown.Height = width;
                // Continuing the example, barHeight becomes 198 - 16 - 16 = 166, so the bar ends
                // at y 183, where the down button begins.
                barHeight -= width;
            }
            // The clamp gives the bar a height of 0 when the buttons alone fill a short scrollbar.
            barHeight = barHeight > 0 ? barHeight : 0;
            if (bar != null)
            {
                bar.X = 1;
                bar.Y = barTop;
                bar.Width = width;
                bar.Height = barHeight;
            }
        }

        // Actual process in activation, after operations by the user are "scroll
        // operation".
        public override void Activate()
        {
            if (parent != null && parent is ScrollManager)
                ((ScrollManager)parent).ScrollY(this.value);
            base.Activate();
        }

        // Redraw the display bar.
        public override void DisplayBar()
        {
            // display vBar
            base.DisplayBar();
            // display buttonUp
            if (buttonUp != null && Visible)
            {
                // The buttons are redrawn and flushed only while the scrollbar is visible.
                buttonUp.Draw();
                buttonUp.Flush();
            }
            // display buttonDown
            if (buttonDown != null && Visible)
            {
                buttonDown.Draw();
                buttonDown.Flush();
            }
        }
    }
}
