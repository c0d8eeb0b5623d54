/*
 * Event data carrying one NetFlowCollector, fixed at construction and read through Collector; the
 * constructor accepts null unchecked.
 */
using System;

namespace ValteMex.NetFlow.Core
{
    public class NetFlowCollectorEventArgs : EventArgs
    {
        private readonly NetFlowCollector _collector;

        public NetFlowCollectorEventArgs(NetFlowCollector collector)
        {
            _collector = collector;
        }

        public NetFlowCollector Collector
        {
            get { return _collector; }
        }
    }
}
