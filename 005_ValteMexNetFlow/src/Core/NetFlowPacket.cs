using System;
using System.Net;
using System.Collections.Generic;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// A netflow packet
    /// </summary>
    public abstract class NetFlowPacket
    {
        /// <summary>
        /// Starts as IPAddress.None until the receiver sets the sender.
        /// </summary>
        private IPAddress m_SenderIP = System.Net.IPAddress.None;
        private DateTime _timeStamp = DateTime.MinValue;
        private ulong _sysUpTime;
        /// <summary>
        /// The list is returned directly by Records, so callers can change a packet's records.
        /// </summary>
        private List<FlowRecord> _records = new List<FlowRecord>();

        /// <summary>
        /// Initializes a new instance of the <see cref="NetFlowPacket"/> class.
        /// </summary>
        protected NetFlowPacket()
        {
        }

        /// <summary>
        /// Gets the recorded version.
        /// </summary>
        /// <value>The version.</value>
        public abstract ValteMex.NetFlow.Processing.NetFlowVersion Version { get; }

        /// <summary>
        /// Gets the sender.
        /// </summary>
        /// <value>The sender.</value>
        public IPAddress Sender
        {
            get { return m_SenderIP; }
            internal set { m_SenderIP = value; }
        }

        /// <summary>
        /// Gets the packet time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            internal set { _timeStamp = value; }
        }


        /// <summary>
        /// Gets the sys up time.
        /// </summary>
        /// <value>The sys up time.</value>
        public ulong SysUpTime
        {
            get { return _sysUpTime; }
            internal set { _sysUpTime = value; }
        }

        /// <summary>
        /// Gets the number of records this packet is carrying
        /// </summary>
        /// <value>The number of records.</value>
        public int RecordCount
        {
            get { return _records.Count; }
        }

        /// <summary>
        /// Gets the flow records
        /// </summary>
        /// <value>The records.</value>
        public IList<FlowRecord> Records
        {
            get { return _records; }
        }
    }
}
