/*
 * Reports NetFlow version 9, but Parse and CanParse both throw a plain Exception on every call,
 * whatever bytes are passed.
 */
using System;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlow
{
	public class NetFlowParserV9 : INetFlowPacketParser
	{
		#region INetFlowPacketParser Members

		public NetFlowVersion Version
		{
			get { return NetFlowVersion.Version9; }
		}

		public ValteMex.NetFlow.Core.NetFlowPacket Parse(byte[] packet)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool CanParse(byte[] data)
		{
			throw new Exception("The method or operation is not implemented.");
		}


		#endregion

	}


}
