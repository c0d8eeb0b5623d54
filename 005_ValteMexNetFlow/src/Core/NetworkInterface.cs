/*
 * Describes one interface seen by a NetFlow collector, identified by its SNMP index. The collector
 * and index are fixed at construction. The name can be replaced but never set to null. LastSeen
 * stays at DateTime.MinValue until code in the assembly records a sighting.
 */
using System;
using System.Diagnostics;
using ValteMex.NetFlow.Core.Resources;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    [DebuggerDisplay("SNMPIndex = {SNMPIndex}")]
    public class NetworkInterface
    {
        /// <summary>
        /// MinValue marks an interface that has not been seen yet.
        /// </summary>
        private DateTime _lastSeen = DateTime.MinValue;
        private ushort _index;
        private string _name;
        private NetFlowCollector _collector;

        /// <summary>
        /// The SNMP index of the interface.
        /// </summary>
        public UInt16 SNMPIndex { get { return _index; } }


        /// <summary>
        /// A user friendly name for the interface
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference</exception>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value == null) { throw new ArgumentNullException("value"); }
                _name = value;
            }
        }




        public DateTime LastSeen
        {
            get { return _lastSeen; }
            internal set { _lastSeen = value; }
        }


        public NetFlowCollector Collector
        {
            get { return _collector; }
        }

        internal NetworkInterface(NetFlowCollector collector, ushort index)
        {
            this._collector = collector;
            this._index = index;
            // When no name is given, the label is made by formatting the index into the
            // InterfaceLabel resource string.
            this.Name = string.Format(Strings.InterfaceLabel, index);
        }

        internal NetworkInterface(NetFlowCollector collector, ushort index, string name)
        {
            this._collector = collector;
            this._index = index;
            // Assigning through the setter means a null name throws ArgumentNullException here as
            // well.
            this.Name = name;
        }
    }
}
