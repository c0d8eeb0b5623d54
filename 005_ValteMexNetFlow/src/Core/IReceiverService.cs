namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// The receiver as its collectors see it: the port it listens on and the processors it feeds.
    /// </summary>
    public interface IReceiverService
    {
        ushort Port { get; }

        void AddPacketProcessor(INetFlowPacketProcessor processor);

        void RemovePacketProcessor(INetFlowPacketProcessor processor);
    }
}
