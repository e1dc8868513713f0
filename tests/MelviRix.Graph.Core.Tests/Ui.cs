/*
 * Shared helpers for the graph tests: they build a pane in print mode, read pixels back from its
 * container's back image, and send clicks. Pump and PumpFor run the Windows Forms message loop on
 * the test thread so that widget timers can tick, Pump until a condition holds and PumpFor for a
 * fixed time. Probe is a group that logs the input, timer and update calls that reach it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MelviRix.Platform;
using Xunit;
using MouseButtons = MelviRix.Platform.MouseButtons;

// The widgets share static press state and Windows Forms timers tick on the thread that set them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelviRix.Graph.Core.Tests
{
    internal static class Ui
    {
        public const MouseButtons Left = MouseButtons.Left;

        /// <summary>
        /// A print-mode pane with its back context ready, so it takes mouse input and draws.
        /// </summary>
        public static GraphPane PrintPane(int width = 200, int height = 150)
        {
            GraphPane pane = new GraphPane(0, 0, 0, 0, 0, FillMode.FILL, PColor.Black, PColor.White, new CanvasContainer(), true);
            pane.PreparePrint(width, height);
            return pane;
        }

        public static Color Pixel(GraphPane pane, int x, int y)
        {
            return pane.GetContainer().GetBackImage().GetPixel(x, y);
        }

        public static void AssertColor(PColor expected, Color actual)
        {
            // FromArgb with three parts gives full alpha, so the pixel must also be opaque to
            // match.
            Assert.Equal(Color.FromArgb(expected.R, expected.G, expected.B).ToArgb(), actual.ToArgb());
        }

        public static int CountPixels(Bitmap image, Rectangle area, Func<Color, bool> match)
        {
            int count = 0;
            // Right and Bottom are exclusive, so the loops cover exactly Width by Height pixels.
            for (int y = area.Top; y < area.Bottom; y++)
            {
                for (int x = area.Left; x < area.Right; x++)
                {
                    if (match(image.GetPixel(x, y)))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        public static void Click(GraphPane pane, int x, int y)
        {
            // Down and up go to the same point with no message pumping between them.
            pane.MouseDown(Left, new Point(x, y));
            pane.MouseUp(Left, new Point(x, y));
        }

        /// <summary>
        /// Runs the message loop until done holds, at most three seconds.
        /// </summary>
        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // done is checked before each pass and once more afterwards, so a timeout fails the
            // test instead of returning quietly. The 5 ms sleep gives timers time to come due.
            while (!done() && watch.ElapsedMilliseconds < 3000)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        public static void PumpFor(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // There is no exit condition, because the caller uses this to check that nothing
            // changes over the whole period.
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }

    /// <summary>
    /// Records the input and timer calls that reach it.
    /// </summary>
    internal class Probe : GraphGroup
    {
        public readonly List<string> Log = new List<string>();

        public Probe(GraphObj parent, int x, int y, int width, int height)
            : base(parent, x, y, width, height)
        {
        }

        public int ScaledX(int x)
        {
            // Lets tests call XS directly.
            return XS(x);
        }

        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            Log.Add("down " + point.X + "," + point.Y);
        }

        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            Log.Add("move " + point.X + "," + point.Y);
        }

        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            Log.Add("up");
        }

        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            Log.Add("double");
        }

        public override void OnEnter()
        {
            Log.Add("enter");
        }

        /// <summary>
        /// Only leave and update also call the base, so those calls still reach the group's own
        /// handling. The mouse, enter and timer overrides stop at the log.
        /// </summary>
        public override void OnLeave(Point point)
        {
            Log.Add("leave");
            base.OnLeave(point);
        }

        public override void OnTimer(TimerType type)
        {
            // The timer type is logged as its number.
            Log.Add("timer " + (int) type);
        }

        public override void OnUpdate(UpdateType type, object param)
        {
            Log.Add("update " + type);
            base.OnUpdate(type, param);
        }
    }
}
