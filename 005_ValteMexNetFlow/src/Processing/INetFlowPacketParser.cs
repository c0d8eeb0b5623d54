using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Turns the bytes of one received datagram into a NetFlow packet of one version.
    /// </summary>
    public interface INetFlowPacketParser
    {
        NetFlowVersion Version { get; }

        /// <summary>
        /// True when the data is of this parser's version and long enough for its header.
        /// </summary>
        bool CanParse(byte[] rawPacket);

        NetFlowPacket Parse(byte[] rawPacket);
    }
}
