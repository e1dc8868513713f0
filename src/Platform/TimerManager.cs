using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelviRix.Platform
{
    /// <summary>
    /// Repeating Windows Forms timers by id; every tick raises OnTimer with the id.
    /// </summary>
    public class TimerManager
    {
        private readonly Dictionary<int, Timer> timers = new Dictionary<int, Timer>();

        public event Action<int> OnTimer;

        /// <summary>
        /// Starts the timer, or restarts it with the new interval when it runs already.
        /// </summary>
        public void SetTimer(int id, int elapse)
        {
            Timer timer;
            if (!timers.TryGetValue(id, out timer))
            {
                timer = new Timer();
                timer.Tick += (sender, e) => OnTimer?.Invoke(id);
                timers[id] = timer;
            }
            timer.Stop();
            timer.Interval = elapse;
            timer.Start();
        }

        public void KillTimer(int id)
        {
            Timer timer;
            if (timers.TryGetValue(id, out timer))
            {
                timer.Stop();
            }
        }
    }
}
