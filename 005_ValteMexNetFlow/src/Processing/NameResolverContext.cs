using System;
using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// List of required cache services.
    /// </summary>

    internal class NameResolverContext
    {
        #region Private Members

        // Database tables & procedures
        public INetFlowAddressToResolveDAL NetFlowAddressToResolveDAL;
        public IFlowCorrelationDAL FlowCorrelationDAL;

        /// <summary>
        /// Upper bound on concurrent name resolution requests.
        /// </summary>
        public int MaxConcurrentRequests;

        /// <summary>
        /// IP Address Name Resolver Service.
        /// </summary>
        public INameResolutionService NameResolutionService;

        /// <summary>
        /// IP Address IP2Country cahce.
        /// </summary>
        public IIP2CountryCollection IP2CountryCollection;

        /// <summary>
        /// Cache that contains IPAddressGroupID for specified Address range.
        /// <remarks>
        /// Use this cache in pair with IP2Country cache.
        /// </remarks>
        /// </summary>
        public IIPAddressGroupCollection IPAddressGroupCollection;

        public IDNSObjectHelper IDNSObjectHelper;

        /// <summary>
        /// Expiry spans copied from the settings; the first applies to unresolved entries.
        /// </summary>
        public TimeSpan CacheExpirationDaysNotResolved;
        public TimeSpan CacheExpirationDays;
        public TimeSpan CacheDeleteDays;

        #endregion      
    }



}
