/*
 * Carries one received NetFlowPacket to event handlers. The packet is stored as given, with no
 * null check, and cannot be replaced afterwards.
 */
namespace ValteMex.NetFlow.Processing
{
    using System;

    using ValteMex.NetFlow.Core;
    using ValteMex.Logging;
    

    internal class PacketReceivedEventArgs : EventArgs
    {
        private NetFlowPacket packet;

        public PacketReceivedEventArgs(NetFlow.Core.NetFlowPacket packet)
        {
            this.packet = packet;
        }

        public NetFlow.Core.NetFlowPacket Packet
        {
            get { return packet; }
        }
    }
}
