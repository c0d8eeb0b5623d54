/*
 * Decodes a NetFlow version 5 packet into a NetFlowPacketV5 holding one FlowRecord per flow. Parse
 * first calls CanParse to check the 24-byte header size and the big-endian version, returning null
 * when either check fails. It then checks the record count and total length before reading
 * anything more. Header fields and then records are read in wire order through one BinaryReader,
 * with multi-byte fields converted from network byte order. GetRecords continues from the reader
 * position where the header ended, so the order of reads is what keeps each field aligned.
 */
using System;
using ValteMex.NetFlow.Processing;
using System.IO;
using ValteMex.Common.Utility;
using System.Net;

namespace ValteMex.NetFlow.Core
{
	/// <summary>
	/// Parses out NetFlow V5 packets received from the NetFlowListener
	/// </summary>
	public class NetFlowParserV5 : INetFlowPacketParser
    {
        private const int HeaderSize = 24;

        /// <summary>
        /// Each flow record is 48 bytes: GetRecords reads 40 bytes of fields and skips the
        /// remaining 8.
        /// </summary>
        private const int PDUSize = 48;

		#region INetFlowPacketParser Members

		public NetFlowVersion Version
		{
			get { return NetFlowVersion.Version5; }
		}

        public NetFlowPacket Parse(byte[] rawPacket)
		{
            using (MemoryStream ms = new MemoryStream(rawPacket, 0, rawPacket.Length))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                // Nothing has been read yet, so header reading below still starts at offset 0.
                if (!CanParse(rawPacket)) return null;

                var version = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());

                int recordCount = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                // CanParse has already required version 5, so this limits the count to the range 1
                // to 30.
                if (recordCount < 1 || (version == 5 && recordCount > 30))
                {
                    throw new ArgumentException("Received NetFlow v5 packet with invalid number of NetFlow flow records");
                }
                // Thirty records need 24 + 30 * 48 = 1464 bytes, so a shorter buffer is rejected
                // here instead of failing partway through the reads.
                if (HeaderSize + recordCount * PDUSize > rawPacket.Length)
                {
                    throw new ArgumentException("Received NetFlow v5 packet that is shorter than its number of NetFlow flow records requires");
                }

                NetFlowPacketV5 packet = new NetFlowPacketV5();

                packet.SysUpTime = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                long unixTime = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                long unixNanoSeconds = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                // Dividing nanoseconds by 100 gives 100-nanosecond units, so 1,500 ns becomes 15.
                packet.TimeStamp = PacketHelper.GetTimeStamp(unixTime,unixNanoSeconds / 100);
                packet.FlowSequence = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                packet.EngineType = reader.ReadByte();
                packet.EngineID = reader.ReadByte();
                var samplingInterval = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                // The top 2 bits hold the sampling mode and the low 14 bits hold the rate. For
                // example, 16484 gives mode 1 and rate 100.
                packet.SamplingMode = (byte)((samplingInterval & 49152) >> 14);
                packet.SamplingRate = (short)(samplingInterval & 16383);

                GetRecords(reader, packet, recordCount);

                return packet;
            }
		}

		private static void GetRecords(BinaryReader reader, NetFlowPacketV5 packet, int recordCount)
		{
			for(int i = 0; i < recordCount; i++)
			{
                var record = new FlowRecord(NetFlowVersion.Version5);

                record.Source = new IPAddress(reader.ReadBytes(4));
                record.Destination = new IPAddress(reader.ReadBytes(4));
                record.NextHop = new IPAddress(reader.ReadBytes(4));
                record.InboundInterfaceIndex = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                record.OutboundInterfaceIndex = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                record.PacketCount = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                record.ByteCount = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                record.SysUpTimeAtFlowStart = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                record.SysUpTimeAtFlowEnd = EndianHelper.NetworkToHostOrder(reader.ReadUInt32());
                record.SourcePort = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                record.DestinationPort = EndianHelper.NetworkToHostOrder(reader.ReadUInt16());
                reader.ReadByte(); // pad bytes
                record.TCPFlags = reader.ReadByte();
                record.ProtocolType = reader.ReadByte();
                record.TypeOfService = reader.ReadByte();
                // Skipping these 8 bytes puts the stream on the next record's 48-byte boundary.
                reader.BaseStream.Position += 8; // skip the remaining record fields

                packet.Records.Add(record);
			}
		}

		public bool CanParse(byte[] rawPacket)
		{
			if( rawPacket == null )
				throw new ArgumentNullException( "rawPacket" );

			// Only the header length and the 2-byte version are checked here; Parse checks the
			// length of the records.
			if( rawPacket.Length < HeaderSize )
				return false;

			// The first two bytes form a big-endian version, so bytes 0x00 and 0x05 give 5.
			int version = (Convert.ToInt32(rawPacket[0]) << 8) + Convert.ToInt32( rawPacket[ 1 ] );
			if( version != 5 )
				return false;
			
			return true;
		}

		#endregion
	}
}
