/*
 * Finds a node interface by node id and interface index, with a warning event for unmanaged
 * interfaces.
 */
using System;

namespace ValteMex.NetFlow.Processing
{
    internal interface INodeInterfaceCache
    {
        event EventHandler<UnmanagedNodeInterfaceWarningEventArgs> UnmanagedNodeInterfaceWarning;

        NodeInterfaceID FindNodeInterface(int nodeID, int interfaceIndex, string nodeIPAddress);
        /// <summary>
        /// Managed and unmanaged entries are given separate expiry times.
        /// </summary>
        void CleanupInterfaceIDExpired(TimeSpan nodeInterfaceIDCacheExpireTimeMinutes, TimeSpan nodeInterfaceIDCacheExpireTimeMinutesUnManaged);
    }
}
