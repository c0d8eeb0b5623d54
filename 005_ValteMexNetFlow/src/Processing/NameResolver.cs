using System;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;

using ValteMex.NetFlow.Processing;
using ValteMex.Common.Diagnostics;
using ValteMex.Logging;

namespace ValteMex.NetFlow.Processing
{
	/// <summary>
	/// Handles the process of looking up NetFlowAddressToResolves from the NetFlowAddressToResolveDAL.
	/// </summary>
	internal class NameResolver
	{
	    private static readonly Log log = new Log();
	    private NameResolverContext context;
        private class DnsLookupState
        {
            private DNSObject dnsObject;
            private Semaphore pool;

            public DnsLookupState(DNSObject dnsObject, Semaphore pool)
            {
                this.dnsObject = dnsObject;
                this.pool = pool;
            }

            public DNSObject DNSObject
            {
                get { return dnsObject; }
            }

            public Semaphore Pool
            {
                get { return pool; }
            }
        }

        /// <summary>
        /// Instantiate a new instance of a NameResolver with the given NameResolverContext.
        /// </summary>
        /// <param name="context"></param>
        public NameResolver(NameResolverContext context)
		{
            if (context == null)
                throw new ArgumentNullException("context");

            if (context.NetFlowAddressToResolveDAL == null)
                throw new ArgumentException("Invalid context: NetFlowAddressToResolveDAL is null", "context");
            if (context.FlowCorrelationDAL == null)
                throw new ArgumentException("Invalid context: FlowCorrelationDAL is null", "context");
            if (context.NameResolutionService == null)
                throw new ArgumentException("Invalid context: NameResolutionService is null", "context");            
            if (context.IP2CountryCollection == null)
                throw new ArgumentException("Invalid context: IP2CountryCollection is null", "context");
            if (context.IPAddressGroupCollection == null)
                throw new ArgumentException("Invalid context: IPAddressGroupCollection is null", "context");            
            if (context.IDNSObjectHelper == null)
                throw new ArgumentException("Invalid context: IDNSObjectHelper is null", "context");

            this.context = context;
		}
        /// <summary>
        /// Starts the infinite loop of retrieving NetFlowAddressToResolves from the NetFlowAddressToResolveDAL.  
        /// Once one is retrieved, it starts the process of resolving that NetFlowAddressToResolve.  If there are no
        /// NetFlowAddressToResolves, it will block until one is added.
        /// </summary>
        /// <param name="obj">A WaitHandle signalled to stop the name resolver.</param>
        /// <exception cref="ArgumentNullException">If obj is null.</exception>
        public void Run(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            WaitHandle stopSignal = (WaitHandle)obj;
            // Each pool slot is one DNS lookup in flight; the loop takes a slot before dequeuing
            // and the lookup callback returns it, so at most MaxConcurrentRequests lookups run at
            // once.
            Semaphore concurrentDnsLookupsPool = new Semaphore(context.MaxConcurrentRequests, context.MaxConcurrentRequests);

            WaitHandle[] signals = new WaitHandle[]{ stopSignal, concurrentDnsLookupsPool };
            bool keepRunning = true;

            while (keepRunning)
            {
                // The stop signal is first in the array, so when both handles are signalled
                // WaitAny reports index 0 and shutdown wins over starting another lookup.
                int index = WaitHandle.WaitAny(signals);
                if (index == 0) // stop signal
                {
                    keepRunning = false;
                }
                else
                {
                    double ipAddressSort;
                    DNSFunction function;
                    
                    // A slot is already held here; if the stop signal ends this wait the slot is
                    // never released, which is harmless only because the loop exits.
                    while (!context.NetFlowAddressToResolveDAL.TryGetNextAddressToResolve(out ipAddressSort, out function))
                    {
                        // block for 25 ms (give the dal plenty of chance to pull from database) 
                        // and check again for any signals to stop
                        if (stopSignal.WaitOne(25, false))
                        {
                            keepRunning = false;
                            break;
                        }
                    }

                    if (keepRunning)
                    {
                        // Only reached when TryGetNextAddressToResolve returned true, so
                        // ipAddressSort and function hold a real entry.
                        DNSObject dnsObject = MakeDNSObject(ipAddressSort, function);                        
                        BeginDnsLookup(dnsObject, concurrentDnsLookupsPool);
                    }
                }
            }
        }

        private void BeginDnsLookup(DNSObject dnsObject, Semaphore pool)
        {
            PerformanceCounters.IncrementCounter("IP Requests Per Second", 1);

            context.NameResolutionService.BeginGetHostEntry(dnsObject.IPAddress, 
                new AsyncCallback(DnsLookupComplete), 
                new DnsLookupState(dnsObject, pool));
        }

        private void DnsLookupComplete(IAsyncResult asyncResult)
        {
            // The state carries the pool with it, so the callback can release the same semaphore
            // the loop acquired without touching the loop.
            DnsLookupState state = (DnsLookupState)asyncResult.AsyncState;
            DNSObject dnsObject = state.DNSObject;

            // The outer finally releases the slot even when ProcessDNSResponse or the DAL update
            // throws; without it each failure would permanently shrink the pool until Run
            // deadlocks waiting on it.
            try
            {
                try
                {
                    PerformanceCounters.IncrementCounter("IP Responses Per Second", 1);
                    IPHostEntry hostEntry = context.NameResolutionService.EndGetHostEntry(asyncResult);

                    if (hostEntry.HostName == null)
                        dnsObject.Hostname = string.Empty;
                    else
                        dnsObject.Hostname = hostEntry.HostName.Trim();
                }
                catch (SocketException e)
                {
                    //We just got back an empty dns object
                    log.Debug("Name resolution socket error", e);
                    dnsObject.Hostname = string.Empty;
                }

                ProcessDNSResponse(dnsObject);
            }
            finally
            {
                state.Pool.Release();
            }
        }
        private void ProcessDNSResponse(DNSObject dnsobj)
        {
            string ip = string.Empty;
            if (dnsobj.IPAddress != null)
            {
                ip = dnsobj.IPAddress;
            }

            string hostName = string.Empty;
            if (dnsobj.Hostname != null)
            {
                hostName = dnsobj.Hostname;
            }

            bool resolved;
            // A host name equal to the IP text means the lookup only echoed the address back, so
            // it counts as unresolved just like an empty name.
            if (hostName == ip || (hostName.Length == 0))
            {
                resolved = false;
                PerformanceCounters.IncrementCounter("IP UnResolved Per Second", 1);
            }
            else
            {
                resolved = true;
                PerformanceCounters.IncrementCounter("IP Resolved Per Second", 1);
            }

            // Unresolved results are counted and still stored, with the unresolved expiration
            // set below.
            if (!resolved && log.IsDebugEnabled)
                log.DebugFormat("Name not resolved IPAddress={0}", ip);

            // Keeps the last 200 characters, the end that holds the domain; e.g. a 250 character
            // name drops its first 50 characters.
            if (hostName.Length > 200)
            {
                hostName = hostName.Substring(hostName.Length - 200, 200);
                if (log.IsDebugEnabled)
                    log.DebugFormat("hostname exceeded 200 chars IPAddress={0} Hostname={1} dnsobj.hostname={2}",
                        dnsobj.IPAddress, hostName, dnsobj.Hostname);
            }
            dnsobj.Hostname = hostName;
            // The domain is parsed after truncation so it matches the stored host name.
            dnsobj.Domain = context.IDNSObjectHelper.ParseDomain(dnsobj.Hostname);

            // Unresolved names (empty or echoing the IP) take the unresolved expiration here.
            if (string.IsNullOrEmpty(dnsobj.Hostname) || dnsobj.Hostname == ip)
            {
                // Duration() makes a negative configured span positive, so expiration always lies
                // in the future.
                dnsobj.CacheExpiration = DateTime.Now.Add(context.CacheExpirationDaysNotResolved.Duration());
            }
            else
            {
                dnsobj.CacheExpiration = DateTime.Now.Add(context.CacheExpirationDays.Duration());
            }
            if (dnsobj.FuncID == DNSFunction.DNS || dnsobj.FuncID == DNSFunction.Scan)
            {
                dnsobj.CacheDelete = DateTime.Now.Add(context.CacheDeleteDays.Duration());
            }
            UpdateFlowCorrelation(dnsobj);
        }

        /// <summary>
        /// Instantiates a new DNSObject setting ipAddressSort and function on the object.  Also sets
        /// the default rules of the CacheExpiration.
        /// </summary>
        /// <param name="ipAddressSort">An IP address converted to a double.</param>
        /// <param name="function">The function the DNSObject should represent.</param>
        /// <returns></returns>
        private DNSObject MakeDNSObject(double ipAddressSort, DNSFunction function)
        {
            DNSObject dnsObject = new DNSObject(ipAddressSort, context.CacheExpirationDaysNotResolved, context.CacheDeleteDays);
            dnsObject.FuncID = function;
            // Check entries get the shorter unresolved expiration up front; other functions keep
            // what the constructor set until a resolved answer replaces it.
            if (function == DNSFunction.Check)
            {
                dnsObject.CacheExpiration = DateTime.Now.Add(context.CacheExpirationDaysNotResolved.Duration());
            }
            return dnsObject;
        }

        private void UpdateFlowCorrelation(DNSObject dnsobj)
        {
            context.FlowCorrelationDAL.UpdateHost(dnsobj);
        }
	}
}
