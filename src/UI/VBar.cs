/*
 * Draws the vertical track and scroll box of a VScrollbar and turns mouse input on it into scroll
 * values. DrawPrivate maps the parent's min, max, view and value onto the bar's height to size and
 * place the box, and stores size and position for the mouse handlers. MouseDown sorts a press into
 * the ScrollBox, PrevPage or NextPage area. A page press steps by one view toward the clicked spot
 * and starts the Proceed timer, while a box press records the grab offset that MouseMove uses for
 * dragging. MouseUp stops the timer and clears this drag state.
 */
using System;
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core.UI
{
    //--- VBar Class ---
    public class VBar : Bar
    {
        // Constructor
        public VBar(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0,
                    int borderWidth = 2)
            : base(parent, x, y, width, height, borderWidth)
        {
            ForeColor = PColor.Gray;
        }

        // draws by processing commands of Graphic Driver.
        public override void DrawPrivate(Object dc)
        {
            // Nothing at all is drawn unless the parent is a VScrollbar, because every range value
            // is read from it.
            if (parent != null && parent is VScrollbar)
            {
                VScrollbar vScrollbar = (VScrollbar)parent;
                long min = vScrollbar.min, max = vScrollbar.max, value = vScrollbar.value, view = vScrollbar.view;
                PColor background = GetBackground();
                PColor foreground = GetForeground();
                GetShadeColor(foreground, out topLeft, out bottomRight);

                // draw Bar background
                Rectangle rect;
                GetLocation(out rect);
                DrawIF.FillRectangle(dc, background, rect);

                // A value below min skips the box and fills the whole track with the foreground
                // color.
                if (value >= min)
                {
                    long height = Height;

                    // normalize sizes
                    size = (long)((double)view / (max - min) * height); // calculate the ratio
                    if (size < 0) size = 0;
                    // Position scales the value across the travel that is left. Continuing the
                    // example with value 40: 40 / (100 - 0 - 20) * (200 - 40) = 80.
                    position = (int)(((double)(value - min) / (max - min - view)) * (height - size)); // calculate the ratio
                    // Pulling position back keeps the box's bottom inside the track when the value
                    // runs past max - view.
                    if (position + size > height)
                        position = height - size;

                    // draw Box
                    if (position >= 0)
                    {
                        // The box rect reuses the track rect, shifted down by position and cut to
                        // size.
                        rect.Y += (int)position;
                        rect.Height = (int)size;
                        DrawIF.FillShadowedRect(dc, rect, borderWidth, foreground, topLeft, bottomRight);
                    }
                }
                else
                {
                    DrawIF.FillRectangle(dc, foreground, rect); // the minimum value is not sufficient
                }
            }
        }


        // eventhandlers for Mouse event
        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            Point pos = Transformation();
            point.X += pos.X;
            point.Y += pos.Y;
            Scrollbar scrollbar = (Scrollbar)parent;
            // targetPos is the value that would centre the box on the click, so page steps can
            // stop there.
            targetPos = CalcValue(point.Y - size / 2, Height);
            where = Where(point.Y);
            switch (where)
            {
                case AreaType.ScrollBox:
                    active = true;
                    // The grab offset from the box top keeps the box from jumping under the
                    // pointer while it is dragged.
                    clickPos = point.Y - position;
                    break;
                case AreaType.PrevPage:
                    {
                        long value = scrollbar.value - scrollbar.view;
                        // Taking the larger value stops a page step at the clicked spot: value 60,
                        // view 20 and targetPos 50 give 50, not 40.
                        value = value > targetPos ? value : targetPos;
                        scrollbar.SetValue(value);
                        scrollbar.DisplayBar();
                        scrollbar.Activate();
                        // The Proceed timer started here is stopped in MouseUp.
                        SetTimer(TimerType.Proceed, 50);
                    }
                    break;
                case AreaType.NextPage:
                    {
                        long value = scrollbar.value + scrollbar.view;
                        // The smaller value stops a forward page step at the clicked spot instead
                        // of jumping past it.
                        value = value < targetPos ? value : targetPos;
                        scrollbar.SetValue(value);
                        scrollbar.DisplayBar();
                        scrollbar.Activate();
                        SetTimer(TimerType.Proceed, 50);
                    }
                    break;
            }
        }

        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            Point pos = Transformation();
            point.X += pos.X;
            point.Y += pos.Y;
            switch (where)
            {
                case AreaType.None:
                    break;
                case AreaType.ScrollBox:
                    break;
                case AreaType.PrevPage:
                    break;
                case AreaType.NextPage:
                    break;
            }
            // Killing the timer on every release ends repeated paging, whichever area was pressed.
            KillTimer(TimerType.Proceed);
            where = AreaType.None;
            targetPos = 0;
            active = false;
        }

        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            Point pos = Transformation();
            point.X += pos.X;
            point.Y += pos.Y;
            Scrollbar scrollbar = (Scrollbar)parent;
            switch (where)
            {
                case AreaType.None:
                    break;
                case AreaType.ScrollBox:
                    {
                        // Subtracting the grab offset turns the pointer position back into the box
                        // top before converting it to a value.
                        long value = CalcValue(point.Y - clickPos, Height);
                        // Only a real change is passed on, so small moves that round to the same
                        // value cause no redraw or activation.
                        if (value != scrollbar.value)
                        {
                            scrollbar.SetValue(value);
                            scrollbar.DisplayBar();
                            scrollbar.Activate();
                        }
                    }
                    break;
                case AreaType.PrevPage:
                    break;
                case AreaType.NextPage:
                    break;
            }
        }

        public override PColor GetForeground()
        {
            // The parent's color always replaces the Gray start when a parent exists.
            PColor color = PColor.Gray;
            if (parent != null)
                color = parent.GetForeground();
            else
                color = base.GetForeground();
            return (color);
        }

        public override PColor GetBackground()
        {
            PColor color = PColor.Gray;
            if (parent != null)
                color = parent.GetBackground();
            else
                color = base.GetBackground();
            return (color);
        }
    }
}
