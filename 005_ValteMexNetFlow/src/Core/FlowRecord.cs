/*
 * Holds one flow record's values in a map from NetFlowField to a boxed object, tagged with the
 * NetFlow version it was created for. The typed properties each read and write one fixed key of
 * that map with a cast, and the internal setters, AddField and RemoveField are the writers, so
 * which fields were stored decides which getters work. Reading a field that was never stored
 * throws KeyNotFoundException. Reading a value boxed as a different value type than the getter's
 * cast throws InvalidCastException. ToString prints the version followed by every stored pair.
 */
using System.Text;
using System.Collections.Generic;
using System;
using System.Net;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// An unprocessed unit of netflow of unpredictable composition.
    /// </summary>
    public class FlowRecord
    {
        #region Fields
        /// <summary>
        /// Keys are unique, so storing a field twice keeps only the last value. Values are boxed,
        /// and unboxing needs the exact stored type: a UInt16 under INPUT_SNMP reads through
        /// InboundInterfaceIndex, but GetField&lt;int&gt; on it throws.
        /// </summary>
        private Dictionary<NetFlowField, object> _fields = new Dictionary<NetFlowField, object>();
        private NetFlowVersion _netflowVersion;

        /// <summary>
        /// A new record starts with no fields, so FieldCount is 0 and every typed getter throws
        /// until a value is set.
        /// </summary>
        internal FlowRecord(NetFlowVersion version)
        {
            _netflowVersion = version;
        }
        #endregion

        #region Accessors
        public NetFlowVersion NetFlowVersion { get { return _netflowVersion; } }
        public IPAddress Source
        {
            // Each getter indexes the dictionary directly, with no TryGetValue fallback, so an
            // absent key throws instead of returning a default.
            get { return (IPAddress)_fields[NetFlowField.IPV4_SRC_ADDR]; }
            internal set { _fields[NetFlowField.IPV4_SRC_ADDR] = value; }
        }
        public IPAddress Destination
        {
            get { return (IPAddress)_fields[NetFlowField.IPV4_DST_ADDR]; }
            internal set { _fields[NetFlowField.IPV4_DST_ADDR] = value; }
        }
        public IPAddress NextHop
        {
            get { return (IPAddress)_fields[NetFlowField.IPV4_NEXT_HOP]; }
            internal set { _fields[NetFlowField.IPV4_NEXT_HOP] = value; }
        }
        public UInt16 InboundInterfaceIndex
        {
            get { return (UInt16)_fields[NetFlowField.INPUT_SNMP]; }
            internal set { _fields[NetFlowField.INPUT_SNMP] = value; }
        }
        public UInt16 OutboundInterfaceIndex
        {
            get{return (UInt16)_fields[NetFlowField.OUTPUT_SNMP];}
            internal set { _fields[NetFlowField.OUTPUT_SNMP] = value; }
        }
        public UInt32 PacketCount
        {
            get { return (UInt32)_fields[NetFlowField.TOTAL_PKTS_EXP]; }
            internal set { _fields[NetFlowField.TOTAL_PKTS_EXP] = value; }
        }
        public UInt32 ByteCount
        {
            get { return (UInt32)_fields[NetFlowField.TOTAL_BYTES_EXP]; }
            internal set { _fields[NetFlowField.TOTAL_BYTES_EXP] = value; }
        }
        public UInt32 SysUpTimeAtFlowStart
        {
            get { return (UInt32)_fields[NetFlowField.FIRST_SWITCHED]; }
            internal set { _fields[NetFlowField.FIRST_SWITCHED] = value; }
        }
        public UInt32 SysUpTimeAtFlowEnd
        {
            get { return (UInt32)_fields[NetFlowField.LAST_SWITCHED]; }
            internal set { _fields[NetFlowField.LAST_SWITCHED] = value; }
        }
        public UInt16 SourcePort
        {
            get { return (UInt16)_fields[NetFlowField.L4_SRC_PORT]; }
            internal set { _fields[NetFlowField.L4_SRC_PORT] = value; }
        }
        public UInt16 DestinationPort
        {
            get { return (UInt16)_fields[NetFlowField.L4_DST_PORT]; }
            internal set { _fields[NetFlowField.L4_DST_PORT] = value; }
        }
        public Byte ProtocolType
        {
            get { return (Byte)_fields[NetFlowField.PROTOCOL]; }
            internal set { _fields[NetFlowField.PROTOCOL] = value; }
        }
        public Byte TypeOfService
        {
            get { return (Byte)_fields[NetFlowField.SRC_TOS]; }
            internal set { _fields[NetFlowField.SRC_TOS] = value; }
        }
        public Byte TCPFlags
        {
            get { return (Byte)_fields[NetFlowField.TCP_FLAGS]; }
            internal set { _fields[NetFlowField.TCP_FLAGS] = value; }
        }
        public int FieldCount { get { return _fields.Count; } }
        /// <summary>
        /// Returns an enumerator rather than an enumerable. Adding a new key while it is in use
        /// makes its next MoveNext throw InvalidOperationException.
        /// </summary>
        public IEnumerator<NetFlowField> Keys { get { return _fields.Keys.GetEnumerator(); } }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the value stored in this flow for a given NetFlow field type.
        /// </summary>
        /// <typeparam name="T">The type of the value contained in the specified field.</typeparam>
        /// <param name="field">The field to retrieve.</param>
        public T GetField<T>(NetFlowField field)
        {
            // For value types, T must be exactly the stored type. For reference types, a base type
            // of the stored object also works. A missing field throws KeyNotFoundException.
            return (T)_fields[field];
        }

        /// <summary>
        /// Sets the value of a field. This is called by the
        /// parsers to initialize the FlowRecord, so the plugins shouldn't need to use it.
        /// </summary>
        /// <param name="field">The field to add to the puzzle</param>
        /// <param name="value">The value that we recieved in this</param>
        internal void AddField(NetFlowField field, object value)
        {
            // The indexer assignment overwrites an existing entry instead of throwing, as
            // Dictionary.Add would.
            _fields[field] = value;
        }

        internal void RemoveField(NetFlowField field)
        {
            // Removing a field that is not present just returns false, without an error.
            _fields.Remove(field);
        }
        #endregion

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            // After the version, each pair is appended as " key:value", in the dictionary's
            // enumeration order.
            buffer.Append("Version: " + _netflowVersion);
            foreach (var item in _fields)
                buffer.AppendFormat(" {0}:{1}", item.Key, item.Value);
            return buffer.ToString();
        }
    }
}
