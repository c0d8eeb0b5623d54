namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// A Netflow v9 packet
    /// </summary>
    public class NetFlowPacketV9 : NetFlowPacket
    {
        /// <summary>
        /// Sequence number read from the version 9 packet header; set only inside the assembly.
        /// </summary>
        private uint _packageSequence;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetFlowPacketV9"/> class.
        /// </summary>
        public NetFlowPacketV9()
            : base()
        {
        }

        /// <summary>
        /// Gets the recorded version.
        /// </summary>
        /// <value>The version.</value>
        public override ValteMex.NetFlow.Processing.NetFlowVersion Version
        {
            // Fixed to version 9 for this packet type.
            get { return ValteMex.NetFlow.Processing.NetFlowVersion.Version9; }
        }

        /// <summary>
        /// Gets the package sequence.
        /// </summary>
        /// <value>The package sequence.</value>
        public uint PackageSequence
        {
            get { return _packageSequence; }
            internal set { _packageSequence = value; }
        }
    }
}
