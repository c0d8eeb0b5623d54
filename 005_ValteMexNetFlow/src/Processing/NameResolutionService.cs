/*
 * Builds the name-resolution pipeline from the injected DAL objects and runs it: a NameResolver on
 * its own thread, plus four periodic cache-maintenance tasks on a Scheduler. The constructor loads
 * the IP-to-country file and the top-level domain list first, because the resolver cache and the
 * resolver context share those instances. Start launches the thread and the scheduler once. Stop
 * ends the scheduler, signals the shared shutdown event and waits briefly for the thread.
 */
using System.Threading;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Module;
using System;
using System.Data.OleDb;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlow.Processing
{
	public sealed class NameResolutionService
	{
		private IP2CountryCollection ip2CountryCollection;
		private TLDomainCache tlDomainCache;
		private NameResolverCache nameResolverCache;
		private NameResolver nameResolver;

		public INameResolverCache NameResolverCache {
			get {
 return nameResolverCache;}
		}
		
		private Scheduler taskScheduler = new Scheduler();
		private Thread _thread;

		/// <summary>
		/// Handed to nameResolver.Run as its thread start argument, and set by Stop.
		/// </summary>
		private ManualResetEvent shuttingDownEvent = new ManualResetEvent(false);

		
		/// <summary>
		/// Provide all DAL for test mock requirements
		/// </summary>
		/// <param name="addressToResolve"></param>
		/// <param name="flowCorrelation"></param>
		/// <param name="ipAddressGroupCollection"></param>
		public NameResolutionService(INetFlowAddressToResolveDAL addressToResolve, IFlowCorrelationDAL flowCorrelation, IIPAddressGroupCollection ipAddressGroupCollection) {
			// Create NeFlow Services
			using (IP2CountryFileReader reader = new IP2CountryFileReader(FileLocator.CheckFilePath(Settings.IP2CountryFileName)))
			{
				// CheckFilePath throws ApplicationException when the configured file cannot be
				// found, so construction fails before any thread or task exists.
				this.ip2CountryCollection = new IP2CountryCollection(reader);
			}

			this.tlDomainCache = new TLDomainCache();
			// Filled once here; the RefreshTLDomainCList task reloads it on its own timer.
			this.tlDomainCache.Refresh();

			this.nameResolverCache = new NameResolverCache(addressToResolve, flowCorrelation, ip2CountryCollection, ipAddressGroupCollection);

			//create nameresolution service object
			NameResolverContext context = new NameResolverContext();
			// The resolver gets the same DAL and IP2Country instances that nameResolverCache was
			// built with.
			context.NetFlowAddressToResolveDAL = addressToResolve;
			context.FlowCorrelationDAL = flowCorrelation;
			context.MaxConcurrentRequests = Settings.MaxConcurrentNameResolution;
			context.NameResolutionService = new DNSNameResolutionService();
			context.IP2CountryCollection = this.ip2CountryCollection;
			context.IPAddressGroupCollection = ipAddressGroupCollection;
			context.IDNSObjectHelper = new DNSObjectHelper(this.tlDomainCache);
			context.CacheDeleteDays = Settings.CacheDeleteDays;
			context.CacheExpirationDays = Settings.CacheExpirationDays;
			context.CacheExpirationDaysNotResolved = Settings.CacheExpirationDaysNotResolved;
			this.nameResolver = new NameResolver(context);

			// The intervals are millisecond settings converted here.
			this.taskScheduler.Add(new ScheduledTask("RefreshFlowStatsIPCache",
				RefreshFlowStatsIPCache,
				null,
				TimeSpan.FromMilliseconds(Settings.RefreshFlowStatsIPCacheTimer)));
			this.taskScheduler.Add(new ScheduledTask("CheckFlowCorrelationDeleteExpired",
				CheckFlowCorrelationDeleteExpired,
				null,
				TimeSpan.FromMilliseconds(Settings.CheckCacheDeleteTimer)));
			this.taskScheduler.Add(new ScheduledTask("CheckFlowCorrelationCacheExpiration",
				CheckFlowCorrelationCacheExpiration,
				null,
				TimeSpan.FromMilliseconds(Settings.CheckCacheExpirationTimer)));
			this.taskScheduler.Add(new ScheduledTask("RefreshTLDomainCList",
				RefreshTLDomainCList,
				null,
				TimeSpan.FromMilliseconds(Settings.RefreshTLDomainCListTimer)));
		}

		public void Start() {
			// While a thread is held, repeated Start calls do nothing.
			if (_thread == null) {
				_thread = new Thread(nameResolver.Run);
				_thread.Start(this.shuttingDownEvent);
				taskScheduler.Begin();
			}
		}
		public void Stop() {
			taskScheduler.End();
			this.shuttingDownEvent.Set();
			// If the thread has not finished within 5000 ms, _thread stays set, so a later Start
			// starts neither a new thread nor the scheduler.
			if (_thread != null && _thread.Join(5000)) {
				_thread = null;
			}
		}

		/// <summary>
		/// These handlers ignore the state argument, which every task above registers as null.
		/// </summary>
		private void RefreshTLDomainCList(object state) {
			this.tlDomainCache.Refresh();
		}
		private void CheckFlowCorrelationDeleteExpired(object state) {
			this.nameResolverCache.DeleteExpired(Settings.CacheDeleteDays);
		}
		private void RefreshFlowStatsIPCache(object state) {
			this.nameResolverCache.Refresh();
		}
		
		private void CheckFlowCorrelationCacheExpiration(object state) {
			this.nameResolverCache.CheckExpiration();
		}
	}
}
