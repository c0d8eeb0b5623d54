/*
 * Caches Node objects by IP address in front of INodesDAL, with a ReaderWriterLock guarding the
 * dictionaries. FindNode serves a node from the cache, then from the DAL. If neither has it,
 * FindNode treats the address as unmanaged and either inserts it and reads it back or builds a
 * node in memory. It then caches the node and raises UnmanagedNodeWarning with a count.
 * CleanupExpiredNodes drops entries by age, using separate limits for managed and unmanaged nodes.
 * expiredUnmanagedNodeCache outlives those removals, so the count grows each time an address is
 * cached again.
 */
using System;
using System.Collections.Generic;
using ValteMex.Common;
using ValteMex.Logging;
using Strings = ValteMex.NetFlow.Core.Resources.Strings;
using System.Threading;


namespace ValteMex.NetFlow.Processing
{
    internal class NodeCache : INodeCache
    {
        private INodesDAL nodesDAL;

        // Cached nodes
        private class NodeData
        {
            public NodeData(Node node)
            {
                this.node = node;
                this.lastUsed = DateTime.Now;
                // Expiry is measured from LastExpired, which is set only here, so an entry is
                // dropped a fixed time after it was cached, however often it is used.
                this.lastExpired = DateTime.Now;
            }

            private Node node;
            private DateTime lastUsed;
            private DateTime lastExpired;

            public Node Node { get { return this.node; } }
            public DateTime LastUsed
            {
                get { return this.lastUsed; }
                set { this.lastUsed = value; }
            }
            public DateTime LastExpired
            {
                get { return this.lastExpired; }
                set { this.lastExpired = value; }
            }
        }

        private Dictionary<string, NodeData> cache = new Dictionary<string, NodeData>();
        private ReaderWriterLock readerWriterLock = new ReaderWriterLock();
        /// <summary>
        /// Counts, per unmanaged address, how often it has been cached again after expiring: 0 on
        /// the first add, then 1, 2 and so on. Caching a managed node for the address removes its
        /// entry.
        /// </summary>
        private Dictionary<string, int> expiredUnmanagedNodeCache = new Dictionary<string, int>();

        public NodeCache(INodesDAL nodesDAL)
        {
            if (nodesDAL == null) { throw new ArgumentNullException("nodesDAL"); }
            this.nodesDAL = nodesDAL;
        }

        public event UnmanagedNodeEventHandler UnmanagedNodeWarning;

        public Node FindNode(string ipAddress)
        {
            #region Preconditions

            if (ipAddress == null) { throw new ArgumentNullException("ipAddress"); }
            if (ipAddress.Length == 0) { throw new ArgumentException("IP address cannot be empty", "ipAddress"); }

            #endregion
            NodeData cachedObject;
            bool found;
            // ReaderWriterLock throws ApplicationException if the lock is not granted within 10000
            // ms.
            readerWriterLock.AcquireReaderLock(10000 /* 10s*/);
            try
            {
                found = this.cache.TryGetValue(ipAddress, out cachedObject);
            }
            finally
            {
                readerWriterLock.ReleaseReaderLock();
            }
            if (found)
            {
                // LastUsed is refreshed on a hit but plays no part in expiry.
                cachedObject.LastUsed = DateTime.Now;
                return cachedObject.Node;
            }

            // Now try the database for it
            Node node;
            if (nodesDAL.TryFindNode(ipAddress, out node))
            {
                // Found - add to cache
                AddToCache(node);
                return node;
            }
            else
            {
                // With the flag on, the unknown address gets a database row and the node is read
                // back from it. With the flag off, the node exists only in this cache.
                if (Modes.ProcessUnmanagedNodes)
                {
                    // Create a new Node
                    nodesDAL.InsertNode(ipAddress, string.Empty, true);

                    // Try to find node in DB
                    if (!nodesDAL.TryFindNode(ipAddress, out node))
                    {
                        // Something has happened where we couldned find the IP Address we just added
                        throw new SWException(String.Format("Error finding node {0} that was just added", ipAddress));
                    }
                }
                else
                {
                    node = new Node(0, true, ipAddress);
                }
                // Reading the count below requires the node to be unmanaged, because AddToCache
                // records the address only then; a missing key makes the indexer throw
                // KeyNotFoundException.
                AddToCache(node);
                int reAddCount;
                readerWriterLock.AcquireReaderLock(10000 /* 10s*/);
                try
                {
                    reAddCount = expiredUnmanagedNodeCache[ipAddress];
                }
                finally
                {
                    readerWriterLock.ReleaseReaderLock();
                }
                // The warning fires only on a cache miss, so an unmanaged address raises it once
                // each time it is cached, not on later lookups.
                RaiseUnmanagedNode(ipAddress, reAddCount);

                return node;
            }
        }

        public void CleanupExpiredNodes(TimeSpan nodeCacheExpireTime, TimeSpan unmanagedNodeCacheExpireTime)
        {
            if (cache.Count > 0)
            {
                // An entry expires when LastExpired is at or before now minus the limit. With a
                // 10-minute limit, a node cached at 10:00 is dropped by a cleanup at 10:10 or
                // later.
                DateTime expireThreshold = (DateTime.Now).Subtract(nodeCacheExpireTime);
                DateTime expireThresholdUnManaged = (DateTime.Now).Subtract(unmanagedNodeCacheExpireTime);
                // Entries are gathered under the read lock and removed under the write lock,
                // because a Dictionary cannot be changed while it is being enumerated.
                List<string> expiredNodes = GetExpiredNodes(expireThreshold, expireThresholdUnManaged);
                RemoveExpiredNodes(expiredNodes);

            }
        }

        private void RemoveExpiredNodes(List<string> expiredNodes)
        {
            if (expiredNodes.Count > 0)
            {
                // Enter write lock
                readerWriterLock.AcquireWriterLock(10000 /*10s*/);

                try
                {
                    foreach (string ip in expiredNodes)
                    {
                        cache.Remove(ip);
                    }
                }
                finally
                {
                    // Exit write lock
                    readerWriterLock.ReleaseWriterLock();
                }
            }
        }

        private List<string> GetExpiredNodes(DateTime expireThreshold, DateTime expireThresholdUnManaged)
        {
            List<string> expiredNodes = new List<string>();

            // Enter read lock (can overlap with other reads, block writes)
            readerWriterLock.AcquireReaderLock(10000 /* 10s*/);

            // The finally block frees the lock with ReleaseLock, which drops every reader hold
            // this thread has.
            try
            {
                foreach (NodeData cacheItem in this.cache.Values)
                {
                    if (!cacheItem.Node.Unmanaged && cacheItem.LastExpired <= expireThreshold)
                    {
                        expiredNodes.Add(cacheItem.Node.IPAddress);
                    }
                    else if (cacheItem.Node.Unmanaged && cacheItem.LastExpired <= expireThresholdUnManaged)
                    {
                        expiredNodes.Add(cacheItem.Node.IPAddress);
                    }
                }

                return expiredNodes;
            }
            finally
            {
                // Exit read lock
                readerWriterLock.ReleaseLock();
            }
        }

        private void AddToCache(Node node)
        {
            // Wait for write lock (blocking)
            readerWriterLock.AcquireWriterLock(2000);

            try
            {
                // Double check - may have been added by another process while we were blocked here
                NodeData test;
                // Another thread may have cached the address after this one missed under the read
                // lock. Returning early stops Dictionary.Add from throwing on the duplicate key
                // and leaves the re-add count unchanged.
                if (cache.TryGetValue(node.IPAddress, out test)) { return; }

                NodeData cachedObject = new NodeData(node);
                cache.Add(node.IPAddress, cachedObject);
                if (node.Unmanaged)
                {
                    if (expiredUnmanagedNodeCache.ContainsKey(node.IPAddress))
                    {
                        expiredUnmanagedNodeCache[node.IPAddress]= expiredUnmanagedNodeCache[node.IPAddress] + 1;
                    }
                    else
                    {
                        expiredUnmanagedNodeCache.Add(node.IPAddress, 0);
                    }
                }
                else
                {
                    if (expiredUnmanagedNodeCache.ContainsKey(node.IPAddress))
                    {
                        expiredUnmanagedNodeCache.Remove(node.IPAddress);
                    }
                }
            }
            finally
            {
                // Exit write lock
                readerWriterLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread after FindNode has released its locks.
        /// </summary>
        private void RaiseUnmanagedNode(string ipAddress, int count)
        {
            if (UnmanagedNodeWarning != null) { UnmanagedNodeWarning(this, new UnmanagedNodeEventArgs(ipAddress, count)); }
        }
    }



}
