using System;

namespace ValteMex.NetFlow.Processing
{
	/// <summary>
	/// Immutable: the address and count are fixed at construction and exposed read-only.
	/// </summary>
	class UnmanagedNodeEventArgs : EventArgs
	{
		string ipAddress;
		int count;

		public UnmanagedNodeEventArgs(string ipAddress, int count)
		{
			this.ipAddress = ipAddress;
			this.count = count;
		}


		/// <summary>
		/// Gets the IP address
		/// </summary>
		public string IPAddress
		{
			get { return ipAddress;	}
		}
		
		/// <summary>
		/// Gets the count
		/// </summary>
		public int Count
		{
			get { return count; }
		}

	}
}
