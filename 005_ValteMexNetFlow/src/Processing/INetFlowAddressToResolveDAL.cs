using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// The NetFlowAddressToResolve table: the queue of addresses waiting for name resolution.
    /// </summary>
    public interface INetFlowAddressToResolveDAL
    {
        void AddAddresses(NetFlowDS.NetFlowAddressToResolveDataTable table);
        bool TryGetNextAddressToResolve(out double ipAddress, out DNSFunction function);
    }
}
