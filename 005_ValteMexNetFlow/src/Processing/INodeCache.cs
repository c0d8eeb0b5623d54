/*
 * Looks up nodes by IP address, clears expired entries, and raises a warning event for unmanaged
 * nodes.
 */
using System;

namespace ValteMex.NetFlow.Processing
{
    internal interface INodeCache
    {
        event UnmanagedNodeEventHandler UnmanagedNodeWarning;

        Node FindNode(string ipAddress);
        void CleanupExpiredNodes(TimeSpan nodeCacheExpireTime, TimeSpan unmanagedNodeCacheExpireTime);
    }
}
