using System;
using System.Collections.Generic;
using System.Threading;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// static class contains all program settings
    /// </summary>
    internal static class Settings
    {
        #region Static readonly

        /// <summary>
        /// time interval between sending keep-alives to Valtemex Orion Module Framework
        /// </summary>
        public static TimeSpan RefreshKeepAliveTimer
        {
            // Keep-alives are sent every 30 seconds.
            get { return TimeSpan.FromSeconds(30); }
        }

        /// <summary>
        /// Time interval for updateing the netflow mode (lite/full) from Orion settings table .
        /// </summary>
        public static TimeSpan UpdateModesTimer
        {
            get { return TimeSpan.FromSeconds(30); }
        }

        /// <summary>
        /// Time interval for refreshing the service ports cache.
        /// </summary>
        public static TimeSpan RefreshServicePortsCacheTimer
        {
            get { return TimeSpan.FromMinutes(1); }
        }

        /// <summary>
        /// Time interval in seconds between refreshes of IP Address NodeId cache
        /// </summary>
        public static TimeSpan RefreshNodeCacheTimer
        {
            // Node cache refresh runs every 15 seconds while entries live 5 minutes, or 3 minutes
            // when unmanaged.
            get { return TimeSpan.FromSeconds(15); }
        }

        /// <summary>
        /// Time in minutes it takes for items in the nodeid address cache to expire
        /// </summary>
        public static TimeSpan NodeCacheExpireTimeMinutes
        {
            get { return TimeSpan.FromMinutes(5); }
        }

        /// <summary>
        /// the timeInterval for expiring unmanaged items in cache
        /// </summary>
        public static TimeSpan UnmanagedNodeCacheExpireTimeMinutes
        {
            get { return TimeSpan.FromMinutes(3); }
        }

        /// <summary>
        /// Interval in seconds to run DB licensed cache updates.
        /// </summary>
        public static TimeSpan RefreshLicensedNodeCacheTimer
        {
            // Licensed entries are refreshed every 10 seconds and expire after 30 minutes.
            get { return TimeSpan.FromSeconds(10); }
        }

        /// <summary>
        /// Refreshed by DB licensed cache updates.
        /// </summary>
        public static TimeSpan LicensedNodeCacheExpireTimeMinutes
        {
            get { return TimeSpan.FromMinutes(30); }
        }

        /// <summary>
        /// time to cleanup the nic map cache
        /// </summary>
        public static TimeSpan CleanupNodeInterfaceCacheInterval
        {
            // Interface cache cleanup runs every 15 seconds; entries expire after 5 minutes, or 3
            // minutes when unmanaged.
            get { return TimeSpan.FromSeconds(15); }
        }

        /// <summary>
        /// Time in minutes it takes for node interface id items in the cache to expire
        /// </summary>
        public static TimeSpan NodeInterfaceIDCacheExpireTimeMinutes
        {
            get { return TimeSpan.FromMinutes(5); }
        }

        /// <summary>
        /// time in minutes for nodeinterface id items in the cache to expire
        /// </summary>
        public static TimeSpan NodeInterfaceIDCacheExpireTimeMinutesUnManaged
        {
            get { return TimeSpan.FromMinutes(3); }
        }

        /// <summary>
        /// time to hold netflow records in memory before truncating
        /// </summary>
        public static TimeSpan CollapseTime { get { return TimeSpan.FromMinutes(1); } }

        /// <summary>
        /// Time to hold Collapsed Time
        /// </summary>
        public static TimeSpan TruncateTime { get { return TimeSpan.FromSeconds(6); } }


        /// <summary>
        /// Timeout to use for an extra long database operation.
        /// </summary>
        public static Int32 DBTimeOutExtraLong
        {
            // Database timeouts are plain integers in seconds: 30 by default, 60 for long and 120
            // for extra long operations.
            get { return 120; }

        }

        /// <summary>
        /// Timeout to use for database operation.
        /// </summary> 
        public static Int32 DBTimeOut
        {
            get { return 30; }
        }

        /// <summary>
        /// Timeout to use for a long database operation.
        /// </summary>
        public static Int32 DbTimeOutLong
        {
            get { return 60; }
        }

        /// <summary>
        /// Time interval in days showing how long IP Address not resolved are valid in the database.
        /// </summary>
        public static TimeSpan CacheExpirationDaysNotResolved
        {
            // Unresolved addresses stay valid for 2 days, resolved ones are deleted after 60 days.
            get { return TimeSpan.FromDays(2); }

        }

        /// <summary>
        /// Time interval in milliseconds to check cache table for expired entries.
        /// </summary>
        public static Int32 CheckCacheExpirationTimer
        {
            // Milliseconds: 60000 is one minute, 3600000 one hour.
            get { return 60000; }

        }

        /// <summary>
        /// Time interval in days showing how long resolved IP Address entries are valid in the database.
        /// </summary>
        public static TimeSpan CacheDeleteDays
        {
            get { return TimeSpan.FromDays(60); }
        }


        /// <summary>
        /// Time interval in milliseconds to check cache table entries for not updated for a long time.
        /// </summary>
        public static Int32 CheckCacheDeleteTimer
        {
            get { return 3600000; }

        }

        /// <summary>
        /// Country database file name.
        /// </summary>
        public static string IP2CountryFileName
        {
            get { return "IP2Country.cfg"; }
        }

        /// <summary>
        /// TLDomain file name.
        /// </summary>
        public static string TLDomainFileName
        {
            // Resolved through FileLocator.CheckFilePath when the top-level domain cache
            // refreshes.
            get { return "TLDomain.cfg"; }
        }


        /// <summary>
        /// Time interval in milliseconds to refresh IPAddressGroupID cache. Use this timer in pair with reading
        /// IP2Country database which depends upon IPAddressGroupID.
        /// </summary>
        public static Int32 RefreshIPAddressGroupIDTimer
        {
            // Milliseconds, so 60000 is one minute; it should stay in step with reading the
            // IP2Country data.
            get { return 60000; }
        }

        /// <summary>
        /// Time interval in milliseconds to send NetflowManagementService refresh token.
        /// </summary>
        public static Int32 FlowCorrelationKeepAliveTimer
        {
            get { return 30000; }

        }

        /// <summary>
        /// Time interval in milliseconds to refresh TLDomain cache.
        /// </summary>
        public static Int32 RefreshTLDomainCListTimer
        {
            // 300000 milliseconds is five minutes between top-level domain reloads.
            get { return 300000; }

        }

        /// <summary>
        /// Time interval in milliseconds to refresh FlowStats IP Address cache.
        /// </summary>
        public static Int32 RefreshFlowStatsIPCacheTimer
        {
            get { return 60000; }

        }

        /// <summary>
        /// Delete FlowStats_IPAddress_Cache entries which has bset_date_updated older than this time interval in days.
        /// </summary>
        public static TimeSpan CacheExpirationDays
        {
            get { return TimeSpan.FromDays(7); }
        }

        /// <summary>
        /// Max number of concurrent Name Resolution dispatcher can process. Everything over this number goes into 
        /// an Waiting Queue.
        /// </summary>
        public static Int32 MaxConcurrentNameResolution
        {
            // Name resolution requests beyond 25 at once wait in a queue.
            get { return 25; }
        }        
        #endregion

    }
}
