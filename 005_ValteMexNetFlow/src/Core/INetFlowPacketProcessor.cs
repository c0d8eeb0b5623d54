namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Receives every packet the receiver parses, from every sender, while it is enabled.
    /// </summary>
    public interface INetFlowPacketProcessor
    {
        bool Enabled { get; }

        void ProcessPacket(NetFlowPacket packet);
    }
}
