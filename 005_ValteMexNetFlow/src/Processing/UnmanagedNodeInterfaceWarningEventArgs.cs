using System;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlow.Processing
{
	/// <summary>
    /// EventArgs subclass to be used by NFData classes that raise the UnmanagedCountExceededEvent event.
	/// </summary>
	internal class UnmanagedNodeInterfaceWarningEventArgs : EventArgs
	{		
		NodeInterfaceID nodeInterface;
        int expiredCount;

        /// <summary>
        /// expiredCount is stored exactly as it is passed in; no range is enforced.
        /// </summary>
        public UnmanagedNodeInterfaceWarningEventArgs(NodeInterfaceID nodeInterface, int expiredCount)
		{
			this.nodeInterface = nodeInterface;
            this.expiredCount = expiredCount;
		}

		/// <summary>
        /// Returns the nodeID and interfaceID tied to the UnmanagedCountExceededEvent event being raised.
		/// </summary>
		public NodeInterfaceID NodeInterface
		{
			get { return nodeInterface; }
		}

		/// <summary>
        /// Returns the count of expired items per interval when the event is raised.
		/// </summary>
		public int ExpiredCount
		{
			get { return expiredCount; }
		}
	}
}
