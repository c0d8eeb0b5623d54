// Stand-in for ValteMex.Common.Utility.Scheduler/ScheduledTask: runs named callbacks at fixed intervals
// on timers between Begin and End.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ValteMex.Common.Utility
{
    public class ScheduledTask
    {
        public ScheduledTask(string name, Action<object> callback, object state, TimeSpan interval)
        {
            Name = name;
            Callback = callback;
            State = state;
            Interval = interval;
        }

        public string Name { get; private set; }
        public Action<object> Callback { get; private set; }
        public object State { get; private set; }
        public TimeSpan Interval { get; private set; }
    }

    public class Scheduler
    {
        private readonly List<ScheduledTask> _tasks = new List<ScheduledTask>();
        private readonly List<Timer> _timers = new List<Timer>();

        public void Add(ScheduledTask task)
        {
            lock (_tasks)
                _tasks.Add(task);
        }

        /// <summary>Starts one timer per task; each first runs one interval from now.</summary>
        public void Begin()
        {
            lock (_tasks)
            {
                if (_timers.Count > 0)
                    return;
                foreach (ScheduledTask task in _tasks)
                {
                    ScheduledTask t = task;
                    _timers.Add(new Timer(delegate { t.Callback(t.State); }, null, t.Interval, t.Interval));
                }
            }
        }

        public void End()
        {
            lock (_tasks)
            {
                foreach (Timer timer in _timers)
                    timer.Dispose();
                _timers.Clear();
            }
        }
    }
}
