using System;
using System.Net;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Wraps all access to the Node-Interface ID cache.  It caches lookups from the database to reduce the total required.
    /// </summary>
    internal class NodeInterfaceCache : INodeInterfaceCache
    {        
        public event EventHandler<UnmanagedNodeInterfaceWarningEventArgs> UnmanagedNodeInterfaceWarning;
        
        private IInterfacesDAL interfacesDAL;
        private Dictionary<string, NodeInterfaceID> cache = new Dictionary<string, NodeInterfaceID>();
        private Dictionary<string, int> expiredUnmanagedNodeInterfaceCache = new Dictionary<string, int>();
        private ReaderWriterLock rwLock = new ReaderWriterLock();

        /// <summary>
        /// Creates a new NodeInterfaceCache.
        /// </summary>
        /// <param name="interfacesDAL">The IInterfacesDAL used to retrieve interface identifications</param>
        /// <exception cref="ArgumentNullException">If interfacesDAL is null (nothing).</exception>
        public NodeInterfaceCache(IInterfacesDAL interfacesDAL)
        {
            if (interfacesDAL == null)
                throw new ArgumentNullException("interfacesDAL");

            this.interfacesDAL = interfacesDAL;
        }

        public NodeInterfaceID FindNodeInterface(int nodeID, int interfaceIndex, string nodeIPAddress)
        {
            if (nodeID == 0)
                throw new ArgumentException("node ID is invalid", "nodeID");
            if (nodeIPAddress == null)
                throw new ArgumentNullException("nodeIPAddress");
            if (nodeIPAddress.Length == 0)
                throw new ArgumentException("ip address is empty", "nodeIPAddress");

            // Readers share the lock; every insertion upgrades to a writer lock, inside AddToCache
            // or around the unmanaged sighting counter.
            // Two readers upgrading together can let another writer slip in, which AddToCache's
            // ContainsKey check absorbs.
            rwLock.AcquireReaderLock(Timeout.Infinite);
            try
            {
                NodeInterfaceID nodeInterfaceID;
                // The key combines node ID and interface index, e.g. node 12 and index 3 give
                // "12-3".
                string key = string.Format("{0}-{1}", nodeID, interfaceIndex);
                
                // check cache
                if (cache.TryGetValue(key, out nodeInterfaceID))
                {
                    nodeInterfaceID.UpdateLastUsed();                    
                    return nodeInterfaceID;
                }

                // check db
                if (interfacesDAL.TryFindNodeInterface(nodeID, interfaceIndex, out nodeInterfaceID))
                {
                    AddToCache(key, nodeInterfaceID, nodeIPAddress);
                    return nodeInterfaceID;
                }
                
                // assign generated/unmanaged interface to unknown interface in
                // order to ensure the child nodes can be seen by the parent nodes
                if (interfaceIndex == 0 && nodeID != 0)
                {
                    nodeInterfaceID = new NodeInterfaceID(nodeID, 0, 0, string.Empty, false);                    
                    AddToCache(key, nodeInterfaceID, nodeIPAddress);
                    return nodeInterfaceID;
                }

				// handle unmanaged nodes/interfaces
                if (Modes.ProcessUnmanagedNodes)
                {
                    // add to db
                    interfacesDAL.InsertNodeInterface(nodeID, interfaceIndex, "UnManaged Interface");

                    // get interface id from db with known(monitored) interface type
                    if (!interfacesDAL.TryFindNodeInterface(nodeID, interfaceIndex, out nodeInterfaceID))
                        throw new ApplicationException(string.Format("NetFlow Receiver Service was unable to add unmanaged node-interface to Interface database with NodeID: {0} InterfaceIndex: {1}", nodeID, interfaceIndex));

                    AddToCache(key, nodeInterfaceID, nodeIPAddress);
                    return nodeInterfaceID;
                }
                else  // ignore unmanaged nodes/interfaces
                {
                    // do not add to db.  just add to cache so we can check there first
                    nodeInterfaceID = new NodeInterfaceID(nodeID, 0, interfaceIndex, string.Empty, true);
                    AddToCache(key, nodeInterfaceID, nodeIPAddress);
                    // The counter starts at 0 on first sight and grows each time an expired
                    // unmanaged entry is looked up again, so the warning fires for the first five
                    // sightings (0 to 4) only. Other readers share the lock, so the counter is
                    // changed under the writer lock, as AddToCache changes the cache.
                    System.Threading.LockCookie lockCookie = rwLock.UpgradeToWriterLock(Timeout.Infinite);
                    try
                    {
                        if (expiredUnmanagedNodeInterfaceCache.ContainsKey(key))
                        {
                            expiredUnmanagedNodeInterfaceCache[key]++;
                        }
                        else
                        {
                            expiredUnmanagedNodeInterfaceCache.Add(key, 0);
                        }
                    }
                    finally
                    {
                        rwLock.DowngradeFromWriterLock(ref lockCookie);
                    }
                    if (expiredUnmanagedNodeInterfaceCache[key] < 5)
                    {
                        this.RaiseUnmanagedNodeInterfaceWarning(new UnmanagedNodeInterfaceWarningEventArgs(nodeInterfaceID, expiredUnmanagedNodeInterfaceCache[key]));
                    }
                    return nodeInterfaceID;
                }
            }
            finally
            {
                rwLock.ReleaseLock();
            }
        }

        private void RaiseUnmanagedNodeInterfaceWarning(UnmanagedNodeInterfaceWarningEventArgs e)
        {
            EventHandler<UnmanagedNodeInterfaceWarningEventArgs> handlers = UnmanagedNodeInterfaceWarning;
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        /// <summary>
		/// Cleans up the cache of items that have expired by using the ExpireTimeMinutes.
		/// </summary>
		public void CleanupInterfaceIDExpired(TimeSpan nodeInterfaceIDCacheExpireTimeMinutes, TimeSpan nodeInterfaceIDCacheExpireTimeMinutesUnManaged) 
        {
		    rwLock.AcquireReaderLock(Timeout.Infinite);
            try 
            {
                // Expired keys are gathered under the reader lock first, because a Dictionary
                // cannot be modified while it is being enumerated.
                Stack<string> toRemove = GetExpiredNodeInterfaces(nodeInterfaceIDCacheExpireTimeMinutes, nodeInterfaceIDCacheExpireTimeMinutesUnManaged);
		        RemoveExpiredNodeInterfaces(toRemove);
            }
            finally 
            {
                rwLock.ReleaseLock();
            }
		}
        
        private Stack<string> GetExpiredNodeInterfaces(TimeSpan nodeInterfaceIDCacheExpireTimeMinutes, TimeSpan nodeInterfaceIDCacheExpireTimeMinutesUnManaged) 
        {
            Stack<string> expiredNodeInterfaces = new Stack<string>();
			
            DateTime expireTimeFromNow;
            DateTime expireTimeFromNowUnManaged;
            DateTime localNow = DateTime.Now;
            expireTimeFromNow = localNow.Subtract(nodeInterfaceIDCacheExpireTimeMinutes);
            // This reads the clock a second time rather than reusing localNow, so the two cutoffs
            // can differ by a few ticks.
            expireTimeFromNowUnManaged = DateTime.Now.Subtract(nodeInterfaceIDCacheExpireTimeMinutesUnManaged);

            foreach (KeyValuePair<string, NodeInterfaceID> pair in cache) 
            {
                // Managed and unmanaged entries age out on separate spans, so unmanaged
                // placeholders can be retried against the database sooner or later than real
                // interfaces.
                if (!pair.Value.Unmanaged && pair.Value.LastTimeUsed <= expireTimeFromNow)
                {
                    expiredNodeInterfaces.Push(pair.Key);
                }
                else if (pair.Value.Unmanaged && pair.Value.LastTimeUsed <= expireTimeFromNowUnManaged) 
                {
                    expiredNodeInterfaces.Push(pair.Key);
                }
            }

            return expiredNodeInterfaces;
        }
        private void RemoveExpiredNodeInterfaces(Stack<string> expiredNodeInterfaces) 
        {
            if (expiredNodeInterfaces.Count == 0)
                return;
        
            // Upgrading only when something expired avoids blocking readers on every cleanup pass.
            System.Threading.LockCookie lockCookie = rwLock.UpgradeToWriterLock(Timeout.Infinite);
            try 
            {
                do 
                {
                    cache.Remove(expiredNodeInterfaces.Pop());
                }
                while (expiredNodeInterfaces.Count > 0);
            }
            finally 
            {
                rwLock.DowngradeFromWriterLock(ref lockCookie);
            }
        }
        
        /// <summary>
        /// Adds a the nodeInterfaceID to the cache with the supplied key if the cache doesn't
        /// already contain such an entry.
        /// </summary>
        /// <param name="key">A string in the format *nodeID*-*interfaceIndex*.</param>
        /// <param name="nodeInterfaceID">The NodeInterfaceID to cache.</param>
        /// <param name="nodeIPAddress">The nodeIPAddress to set on the nodeInterfaceID.</param>
        private void AddToCache(string key, NodeInterfaceID nodeInterfaceID, string nodeIPAddress)
        {
            System.Threading.LockCookie lockCookie = rwLock.UpgradeToWriterLock(Timeout.Infinite);
            try
            {
                // Another thread may have added the key during an upgrade, so the first entry
                // stored wins and later ones are dropped, including their IP address.
                if (!cache.ContainsKey(key))
                {
                    cache.Add(key, nodeInterfaceID);
                    nodeInterfaceID.IPAddress = nodeIPAddress;
                    // Once a real managed entry exists, the unmanaged sighting counter is cleared
                    // so a later unmanaged relapse warns again from zero.
                    if (!nodeInterfaceID.Unmanaged && expiredUnmanagedNodeInterfaceCache.ContainsKey(key))
                    {
                        this.expiredUnmanagedNodeInterfaceCache.Remove(key);
                    }
                }
            }
            finally
            {
                rwLock.DowngradeFromWriterLock(ref lockCookie);
            }
        }
    }
}
