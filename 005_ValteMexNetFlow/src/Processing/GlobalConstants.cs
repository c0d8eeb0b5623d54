namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Class of Constants used in NetFlow Receiver.
    /// </summary>
    internal static class GlobalConstants
    {
        #region PERF Counters

        /// <summary>
        /// V1 Packet Count Performance Counter.
        /// </summary>
        internal const string V1_PACKET_COUNT = "Netflow V1 Packet Count";

        /// <summary>
        /// V5 Packet Count Performance Counter.
        /// </summary>
        internal const string V5_PACKET_COUNT = "Netflow V5 Packet Count";

        /// <summary>
        /// PDU received per Second Performance Counter.
        /// </summary>
        internal const string PDU_PER_SECOND = "PDU Per Second";

        /// <summary>
        /// Received ByteFormatter per Second Performance Counter.
        /// </summary>
        internal const string RECD_BYTES_PER_SECOND = "Received ByteFormatter Per Second";

        /// <summary>
        /// Collapsed records per Second Performance Counter.
        /// </summary>
        internal const string COLLAPSED_PER_SECOND = "Collapsed Records Per Second";

        /// <summary>
        /// PDUs dropped because unlicensed Performance Counter.
        /// </summary>
        internal const string PDU_DROPPED_UNLICENSED = "PDU Dropped: Unlicensed";

        /// <summary>
        /// Counts PDUs dropped because they arrived on an interface that is not managed. The string
        /// is the counter name, so renaming it breaks existing counter lookups.
        /// </summary>
        internal const string PDU_DROPPED_UNMANAGED_INTERFACE = "PDU Dropped: Unmanaged Interface";

        /// <summary>
        /// Packets dropped because from unmanaged node Performance Counter.
        /// </summary>
        internal const string PACKET_DROPPED_UNMANAGED_NODE = "NetFlow Packet Dropped: Unmanaged Node";

        /// <summary>
        /// Counts NetFlow packets received per second, as opposed to PDU_PER_SECOND, which counts
        /// PDUs.
        /// </summary>
        internal const string PACKET_PER_SECOND = "NetFlow Packet Received Per Second";

        #endregion

        /// <summary>
        /// netflow datacollector service name
        /// </summary>
        internal const string ServiceName = "ValteMexNetFlowReceiverService";

        /// <summary>
        /// netflow datacollector service display name
        /// </summary>
        internal const string ServiceDisplayName = "ValteMex NetFlow Receiver";

        /// <summary>
        /// IP Requests Per Second
        /// </summary>
        internal const string IP_REQUESTS_PER_SECOND = "IP Requests Per Second";

        /// <summary>
        /// IP Responses Per Second
        /// </summary>
        internal const string IP_RESPONSES_PER_SECOND = "IP Responses Per Second";

        /// <summary>
        /// IP Resolved Per Second
        /// </summary>
        internal const string IP_RESOLVED_PER_SECOND = "IP Resolved Per Second";

        /// <summary>
        /// IP UnResolved Per Second
        /// </summary>
        internal const string IP_UNRESOLVED_PER_SECOND = "IP UnResolved Per Second";

        /// <summary>
        /// IP Requests Queued
        /// </summary>
        internal const string IP_REQUESTS_QUEUED = "IP Requests Queued";

        /// <summary>
        /// IP Responses Queued
        /// </summary>
        internal const string IP_RESPONSES_QUEUED = "IP Responses Queued";

        /// <summary>
        /// Used as the initial ReceiverService port. It must fit in a ushort, because
        /// ReceiverService assigns it to a ushort field.
        /// </summary>
        internal const int DEFAULT_NETFLOW_PORT = 2055;

        /// <summary>
        /// Mutable static rather than const, so the value can be changed at run time. Any change
        /// affects every reader in the process.
        /// </summary>
        internal static int DBTimeOut = 30;
    }
}
