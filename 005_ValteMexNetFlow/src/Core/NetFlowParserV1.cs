using System;
using System.IO;
using ValteMex.Common.Utility;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
	/// <summary>
	/// NetFlow Parser for version 1 of NetFlow packets
	/// </summary>
	internal class NetFlowParserV1 : INetFlowPacketParser
	{
	    /// <summary>
	    /// The version 1 header is 16 bytes: version, record count, uptime, epoch seconds and the
	    /// sub-second field, in that order.
	    /// </summary>
	    const int HeaderSize = 16;
        /// <summary>
        /// Each version 1 flow record is 48 bytes; GetRecords reads 41 of them and skips the last
        /// 7.
        /// </summary>
        const int PDUSize = 48;

        /// <summary>
        /// Version level that this parser handles
        /// </summary>
        public NetFlowVersion Version
        {
            get { return NetFlowVersion.Version1; }
        }

        /// <summary>
        /// Parse the raw packet into a NetFlowPacketV1 object
        /// </summary>
        /// <param name="rawPacket">network packet as array of bytes, presumable obtained from network udp socket</param>
        /// <returns>NetFlowPacketV1 object that represents the rawPacket</returns>
        public NetFlowPacket Parse(byte[] rawPacket)
        {
            using (MemoryStream memStream = new MemoryStream(rawPacket, 0, rawPacket.Length))
            using (BinaryReader reader = new BinaryReader(memStream))
            {
                // CanParse throws on a null packet and returns false when the data is shorter than
                // the header or the version is not 1.
                if (!this.CanParse(rawPacket))
                {
                    return null;
                }

                ushort netFlowVersion = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                int numFlowRecords = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());

                // Version 1 allows between 1 and 24 records; any other count is rejected before
                // any bytes of a record are read.
                if(numFlowRecords < 1 || (netFlowVersion == 1 && numFlowRecords > 24))
                {
                    throw new ArgumentException("Received v1 NetFlow packet with invalid number of NetFlow flow records");
                } // if

                // The math is done in long so a large count can't overflow. For example, 24
                // records need 16 + 24 * 48 = 1168 bytes.
                if ((long)HeaderSize + (long)numFlowRecords * PDUSize > rawPacket.Length)
                {
                    throw new ArgumentException("Received v1 NetFlow packet that is shorter than its number of NetFlow flow records requires");
                } // if

                NetFlowPacketV1 packet = new NetFlowPacketV1();

                packet.SysUpTime = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                long epocSeconds = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                // The sub-second field is in nanoseconds; .NET ticks are 100 ns each.
                long ticks = EndianHelper.NetworkToHostOrder(reader.ReadUInt32()) / 100;

                packet.TimeStamp = PacketHelper.GetTimeStamp(epocSeconds, ticks);

                
                GetRecords(reader, packet, numFlowRecords);

                return packet;
            }
        }

        /// <summary>
        /// The reads must follow the exact byte order of the record, because each read advances the
        /// stream. Moving, adding or dropping a read shifts every field after it.
        /// </summary>
        private static void GetRecords(BinaryReader reader, NetFlowPacket packet, int recordCount)
        {
            // Parse each flow record
            for (int i = 0; i < recordCount; i++)
            {
                FlowRecord PDU = new FlowRecord(NetFlowVersion.Version1);

                PDU.Source = new System.Net.IPAddress(reader.ReadBytes(4));
                PDU.Destination = new System.Net.IPAddress(reader.ReadBytes(4));
                PDU.NextHop = new System.Net.IPAddress(reader.ReadBytes(4));

                PDU.InboundInterfaceIndex = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                PDU.OutboundInterfaceIndex = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());

                PDU.PacketCount = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                PDU.ByteCount = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());

                PDU.SysUpTimeAtFlowStart = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                PDU.SysUpTimeAtFlowEnd = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());

                PDU.SourcePort = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                PDU.DestinationPort = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());

                // reserved for future use
                byte pad1 = reader.ReadByte();
                // These two padding bytes are read only to advance the stream.
                byte pad2 = reader.ReadByte();
                PDU.ProtocolType = reader.ReadByte();
                PDU.TypeOfService = reader.ReadByte();
                PDU.TCPFlags = reader.ReadByte();

                // advance to the next pdu record. Skipping the reset of thelast 7 bytes of the PDU record
                reader.BaseStream.Position += 7;

                // The stream is now at the start of the next record, 48 bytes after this one
                // began.
                packet.Records.Add(PDU);

            } // for


        }
        /// <summary>
        /// Detemines if the parser can parse the packet
        /// </summary>
        /// <param name="rawPacket">raw network packet to test. This raw packet is presumable from network udp socket.</param>
        /// <returns>true if parser implementation can parse the packet, false if otherwise</returns>
        public bool CanParse(byte[] rawPacket)
        {
            if (rawPacket == null)
                throw new ArgumentNullException("rawPacket");

            // Make sure we have enough data for a full packet
            if (rawPacket.Length < NetFlowParserV1.HeaderSize)
            {
                return false;
            }

            // The version is read big-endian from the first two bytes, the same as the value Parse
            // reads later.
            int netFlowVersion = (Convert.ToInt32(rawPacket[0]) << 8) + Convert.ToInt32(rawPacket[1]);
            if (netFlowVersion != 1)
            {
                return false;
            }

            return true;
        }
    }
}
