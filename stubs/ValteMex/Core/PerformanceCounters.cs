// Stand-in for ValteMex.Common.Diagnostics.PerformanceCounters: named counters kept in memory
// (the toolset's Windows performance counters are not available here).
using System.Collections.Generic;

namespace ValteMex.Common.Diagnostics
{
    public static class PerformanceCounters
    {
        private static readonly Dictionary<string, long> _counters = new Dictionary<string, long>();

        public static void IncrementCounter(string name, int by)
        {
            lock (_counters)
            {
                long value;
                _counters.TryGetValue(name, out value);
                _counters[name] = value + by;
            }
        }
    }
}
