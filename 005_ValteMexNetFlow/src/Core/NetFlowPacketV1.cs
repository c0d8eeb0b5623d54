using System;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Record format for NetFlow version 1 packets
    /// </summary>
    public class NetFlowPacketV1 : NetFlowPacket
    {
        public override NetFlowVersion Version
        {
            get { return NetFlowVersion.Version1; }
        }
    }
}
