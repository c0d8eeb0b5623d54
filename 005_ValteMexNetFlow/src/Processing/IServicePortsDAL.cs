using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// The ServicePorts table: port and protocol to application name.
    /// </summary>
    public interface IServicePortsDAL
    {
        void AddServices(NetFlowDS.ServicePortsTable servicePorts);
        NetFlowDS.ServicePortsTable GetServices();
    }
}
