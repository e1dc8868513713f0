/*
 * Builds a window whose client area is one CanvasContainer, puts a GraphPane on it and fills the
 * pane with a scroll view, a split pair of groups, a push button and a check button, then prints
 * their events to the console. Scroll, GraphGroup and the scrollbars all take the ScrollManager or
 * Scroll built before them, so the creation order matters. The canvas's own mouse events are the
 * pane's only input; each handler casts the Windows Forms button to the platform enum, which holds
 * the same values. Application.Run keeps the window alive until it closes.
 */
using System;
using System.Windows.Forms;
using MelviRix.Graph.Core;
using MelviRix.Graph.Core.UI;
using MelviRix.Platform;
using GraphButton = MelviRix.Graph.Core.UI.Button;
using GraphMouseButtons = MelviRix.Platform.MouseButtons;

namespace GraphExample
{
    /// <summary>
    /// Hosts a GraphPane in a Form and prints the widgets' events.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form { Text = "MelviRix.Graph.Core example", ClientSize = new System.Drawing.Size(640, 300) };
            CanvasContainer canvas = new CanvasContainer { Dock = DockStyle.Fill };
            form.Controls.Add(canvas);
            GraphPane pane = new GraphPane(0, 0, 0, 0, 1, FillMode.FILL, PColor.Black, PColor.LightGray, canvas);

            // Scroll view: content larger than its view, both bars with their buttons
            ScrollManager manager = new ScrollManager(pane, 10, 10, 300, 200);
            Scroll scroll = new Scroll(manager);
            scroll.SetVSize(600, 400);
            for (int i = 0; i < 4; i++)
            {
                // Trace: i = 0..3 puts the groups at x 20, 160, 300, 440 and y 20, 110, 200, 290
                // with red 0, 60, 120, 180, so the last two lie beyond the 300 by 200 view.
                new GraphGroup(scroll, 20 + i * 140, 20 + i * 90, 120, 80, 2, FillMode.FILL, PColor.Black, new PColor(60 * i, 120, 200));
            }
            new VScrollbar(manager).Create(2);
            new HScrollbar(manager).Create(2);
            // The cast assumes every sender is a Scrollbar; the direction is told apart only by
            // VScrollbar.
            manager.Scrolled += (sender, e) =>
                Console.WriteLine("scrolled {0}={1}", sender is VScrollbar ? "v" : "h", ((Scrollbar) sender).GetValue());

            // Two groups with a splitter between them
            new GraphGroup(pane, 320, 10, 150, 200, GraphGroup.BorderGroove | 4, FillMode.FILL);
            // Sits on the 6 pixels from 470 to 476, where the left group ends (320 + 150) and the
            // right one begins.
            new HSplitter(pane, 470, 10, 6, 200, 1, 30, 30);
            new GraphGroup(pane, 476, 10, 150, 200, 2, FillMode.FILL);

            GraphButton button = new GraphButton(pane, 10, 230, 100, 40);
            button.Activated += (sender, e) => Console.WriteLine("button activated");
            CheckButton check = new CheckButton(pane, 120, 230, 100, 40) { OnString = "ON", OffString = "OFF" };
            // Value is read inside the handler, so it prints the state after the flip.
            check.Activated += (sender, e) => Console.WriteLine("check {0}", check.Value ? "on" : "off");

            canvas.MouseDown += (sender, e) => pane.MouseDown((GraphMouseButtons) e.Button, e.Location);
            canvas.MouseMove += (sender, e) => pane.MouseMove((GraphMouseButtons) e.Button, e.Location);
            canvas.MouseUp += (sender, e) => pane.MouseUp((GraphMouseButtons) e.Button, e.Location);
            canvas.MouseDoubleClick += (sender, e) => pane.MouseDoubleClick((GraphMouseButtons) e.Button, e.Location);

            Application.Run(form);
        }
    }
}
