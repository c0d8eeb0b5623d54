/*
 * Holds the extra header fields of a NetFlow version 5 packet on top of the shared NetFlowPacket
 * base. Version always reports Version5. The setters and constructor are internal, so only code in
 * this assembly can build and fill an instance; outside it the fields are read-only.
 */
using System;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    public class NetFlowPacketV5 : NetFlowPacket
    {
        private UInt64 _flowSequence;
        private byte _engineType;
        private byte _engineID;
        private short _samplingRate;
        private byte _samplingMode;

        public override NetFlowVersion Version
        {
            get { return NetFlowVersion.Version5; }
        }

        public UInt64 FlowSequence
        {
            get { return _flowSequence; }
            internal set { _flowSequence = value; }
        }

        public byte EngineType
        {
            get { return _engineType; }
            internal set { _engineType = value; }
        }

        public byte EngineID
        {
            get { return _engineID; }
            internal set { _engineID = value; }
        }

        public short SamplingRate
        {
            get { return _samplingRate; }
            internal set { _samplingRate = value; }
        }

        public byte SamplingMode
        {
            get { return _samplingMode; }
            internal set { _samplingMode = value; }
        }

        /// <summary>
        /// All fields start at zero until code in the assembly sets them.
        /// </summary>
        internal NetFlowPacketV5()
        {
        }
    }
}
