using System;
using System.Runtime.CompilerServices;

namespace BriveLio
{
    /// <summary>
    /// Call periodic action at something like periodic intervals
    /// </summary>
    public class PeriodicAction
    {
        /// <summary>
        /// Set this to call a certain function every so often
        /// </summary>
        public delegate void TimedAction(DateTime now);
        private TimedAction triggered;
        public event TimedAction Triggered
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { triggered += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { triggered -= value; }
        }

        /// <summary>
        /// The minimum time interval between two consecutive TimedAction calls.
        /// </summary>
        private TimeSpan minimum_action_interval;
        public TimeSpan MinimumActionInterval { 
            get { return minimum_action_interval; }
            set { minimum_action_interval = value; }
        }

        private DateTime last_action;
        public DateTime LastAction
        {
            get { return last_action; }
            private set { last_action = value; }
        }

        public PeriodicAction(TimeSpan minimum_interval)
        {
            // The default DateTime is DateTime.MinValue, so the first Tick fires at once.
            LastAction = new DateTime();
            MinimumActionInterval = minimum_interval;
            // The static constructor has already run, so Store is non-null here.
            Store.RegisterAction(this);
        }


        //this is the main store that holds all the currently running (PeriodicActions)
        private static PeriodicActionStore store;
        public static PeriodicActionStore Store
        {
            get { return store; }
            private set { store = value; }
        }
        static PeriodicAction()
        {
            Store = new PeriodicActionStore();
        }

        public void Tick(DateTime Now)
        {
            // The strict comparison means a tick exactly one interval later does not fire. Missed
            // intervals never fire more than once.
            if (LastAction + MinimumActionInterval < Now)
            {
                if (triggered != null)
                    triggered(Now);
                // Setting LastAction to Now rather than to the previous time plus the interval
                // means lateness pushes later actions back. It is updated even when no handler is
                // attached.
                LastAction = Now;
            }
        }
    }
}
