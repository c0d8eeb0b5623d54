/*
 * Declares the query side of a capture store. Callers set which interface and direction to
 * examine, then request top-N tables or statistics bounded by a limit and a time range, either
 * across all values or for a single port, protocol, address or domain. The filter is instance
 * state rather than a parameter, so one instance serves one view at a time.
 */
using System;
using System.Data;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Summaries and time series over one store, filtered by interface and direction.
    /// </summary>
    public interface INetFlowQueryService
    {
        int InterfaceIndex { get; set; }
        TrafficDirection TrafficDirection { get; set; }

        DateTime GetMinDate();
        DateTime GetMaxDate();

        DataTable GetApplications(int limit, DateTime startTime, DateTime endTime);
        DataTable GetDomains(int limit, DateTime startTime, DateTime endTime);
        DataTable GetEndpoints(int limit, DateTime startTime, DateTime endTime);
        DataTable GetProtocols(int limit, DateTime startTime, DateTime endTime);

        /// <summary>
        /// A DataSet result can hold several tables, unlike the DataTable lists above.
        /// </summary>
        DataSet GetApplicationStats(int limit, DateTime startTime, DateTime endTime);
        /// <summary>
        /// The overloads that take a port, protocol, address or domain narrow the statistic to that
        /// one value; a port fits a ushort and a protocol a byte, as in a flow record.
        /// </summary>
        DataSet GetApplicationStats(ushort port, int limit, DateTime startTime, DateTime endTime);
        DataSet GetConversationStats(int limit, DateTime startTime, DateTime endTime);
        DataSet GetConversationStats(string ipAddress, int limit, DateTime startTime, DateTime endTime);
        DataSet GetDomainStats(int limit, DateTime startTime, DateTime endTime);
        DataSet GetDomainStats(string domain, int limit, DateTime startTime, DateTime endTime);
        DataSet GetEndpointStats(int limit, DateTime startTime, DateTime endTime);
        DataSet GetEndpointStats(string ipAddress, int limit, DateTime startTime, DateTime endTime);
        DataSet GetProtocolStats(int limit, DateTime startTime, DateTime endTime);
        DataSet GetProtocolStats(byte protocol, int limit, DateTime startTime, DateTime endTime);

        DataTable GetConversations(int limit, DateTime startTime, DateTime endTime);
        DataTable GetConversations(string address, int limit, DateTime startTime, DateTime endTime);

        // Crosstabs over the whole capture, one column per value.
        DataTable GetApplicationStats();
        DataTable GetApplicationStats(ushort port);
        DataTable GetDomainStats();
        DataTable GetDomainStats(string domain);
        DataTable GetEndpointStats();
        DataTable GetEndpointStats(string ipAddress);
        DataTable GetProtocolStats();
        DataTable GetProtocolStats(byte protocol);

        INetFlowQueryService Clone();
    }
}
