/*
 * Exposes a table of service ports, checks whether a port and protocol pair is listed, looks up
 * its name, and saves the data.
 */
using System.Xml.Serialization;
using ValteMex.NetFlow.Core;
using ValteMex.Common.IO;
using static ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;

namespace ValteMex.NetFlowRealtime.UI
{
    public interface IServiceRegistry
    {
        ServicePortsTable Data { get; }
        bool ContainsPort(ushort port, Protocol protocol);
        string GetName(ushort port, Protocol protocol);
        
        void Save();
    }
}
