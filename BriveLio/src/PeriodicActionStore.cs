using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BriveLio
{
    public class PeriodicActionStore
    {
        Timer Timer;

        /// <summary>
        /// Register an action that should be invoked on a timer
        /// </summary>
        public void RegisterAction(PeriodicAction action)
        {
            Actions.Add(action);
        }

        /// <summary>
        /// Register a timer (use the global one in the main form), that starts
        /// calling all registered actions when ready
        /// </summary>
        public void RegisterTimer(Timer timer)
        {
            Timer = timer;
            // 50 ms gives at most 20 ticks per second. Actions run in turn on the UI thread, so a
            // slow one delays the rest.
            Timer.Interval = 50;
            Timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// Handle timer call. In Winforms, timer calls are executed on the main form's
        /// thread - a kind of pseudo threadless system we're using here :)
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            // One timestamp serves the whole tick, so every action sees the same time.
            DateTime now = DateTime.UtcNow;
            // Actions run in registration order. RegisterAction must not be called from inside a
            // Tick, since changing the list during foreach throws.
            foreach (PeriodicAction a in Actions)
                a.Tick(now);
        }

        /// <summary>
        /// Periodic actions, in chronological order of registry
        /// </summary>
        List<PeriodicAction> Actions = new List<PeriodicAction>();
    }
}
