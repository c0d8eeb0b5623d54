using System;
using System.Collections.Generic;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// The FlowCorrelation table: the resolved name, domain and country of each address.
    /// </summary>
    public interface IFlowCorrelationDAL
    {
        void DeleteExpired(TimeSpan deleteThreshold);
        void CheckExpired(TimeSpan checkThreshold);
        void InsertHost(DNSObject dnsobj);
        void InsertHosts(NetFlowDS.FlowCorrelationDataTable hosts);
        bool TryHostExists(DNSObject dnsObject, out string hostName);
        List<double> ExistingIPAddresses(ICollection<double> allIPAddress);
        void UpdateHost(DNSObject dnsObject);
    }
}
