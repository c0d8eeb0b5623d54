using System;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Event arguments that describe a capture
    /// </summary>
    public class CollectorCaptureEventArgs : EventArgs
    {
        /// <summary>
        /// All three references are fixed at construction and exposed read-only.
        /// </summary>
        private readonly NetFlowCollector _collector;
        private readonly INetFlowDataStore _store;
        private readonly NetworkInterface _nic;


        /// <summary>
        /// The collector capturing the packet
        /// </summary>
        public NetFlowCollector Collector
        {
            get { return _collector; }
        }


        /// <summary>
        /// The NetFlow data store capturing the packet
        /// </summary>
        public INetFlowDataStore Store
        {
            get { return _store; }
        }


        /// <summary>
        /// The network interface capturing the packet
        /// </summary>
        public NetworkInterface Nic
        {
            get { return _nic; }
        }


        /// <summary>
        /// No null checks are made, so each property returns exactly what was passed, null
        /// included.
        /// </summary>
        internal CollectorCaptureEventArgs(NetFlowCollector collector, INetFlowDataStore store,
                                           NetworkInterface nic)
        {
            _collector = collector;
            _store = store;
            _nic = nic;
        }
    }
}
