using System;
using System.Collections.Generic;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Keeps the FlowCorrelation cache and the resolution queue in step with the addresses seen:
    /// new addresses are queued once, expired entries are queued again, old ones are removed.
    /// </summary>
    internal class NameResolverCache : INameResolverCache
    {
        private readonly INetFlowAddressToResolveDAL _addressToResolve;
        private readonly IFlowCorrelationDAL _flowCorrelation;
        private readonly IIP2CountryCollection _ip2CountryCollection;
        private readonly IIPAddressGroupCollection _ipAddressGroupCollection;
        private readonly HashSet<double> _newAddresses = new HashSet<double>();

        public NameResolverCache(INetFlowAddressToResolveDAL addressToResolve, IFlowCorrelationDAL flowCorrelation,
            IIP2CountryCollection ip2CountryCollection, IIPAddressGroupCollection ipAddressGroupCollection)
        {
            _addressToResolve = addressToResolve;
            _flowCorrelation = flowCorrelation;
            _ip2CountryCollection = ip2CountryCollection;
            _ipAddressGroupCollection = ipAddressGroupCollection;
        }

        /// <summary>
        /// Hands an address seen in the flows to the cache; Refresh queues it if it is new.
        /// </summary>
        internal void Add(double ipAddressSort)
        {
            lock (_newAddresses)
                _newAddresses.Add(ipAddressSort);
        }

        public void DeleteExpired(TimeSpan deleteThreshold)
        {
            _flowCorrelation.DeleteExpired(deleteThreshold);
        }

        /// <summary>
        /// Queues again the entries whose expiry time has passed.
        /// </summary>
        public void CheckExpiration()
        {
            _flowCorrelation.CheckExpired(TimeSpan.Zero);
        }

        /// <summary>
        /// Queues the addresses handed in since the last refresh that are neither cached nor queued,
        /// and seeds their FlowCorrelation rows with country and group.
        /// </summary>
        public void Refresh()
        {
            List<double> addresses;
            lock (_newAddresses)
            {
                addresses = new List<double>(_newAddresses);
                _newAddresses.Clear();
            }
            if (addresses.Count == 0)
                return;

            addresses.RemoveAll(new HashSet<double>(_flowCorrelation.ExistingIPAddresses(addresses)).Contains);
            if (addresses.Count == 0)
                return;

            NetFlowDS.FlowCorrelationDataTable hosts = new NetFlowDS.FlowCorrelationDataTable();
            NetFlowDS.NetFlowAddressToResolveDataTable queue = new NetFlowDS.NetFlowAddressToResolveDataTable();
            DateTime now = DateTime.Now;
            foreach (double address in addresses)
            {
                IP2Country country = _ip2CountryCollection.GetCountry(address) ?? IP2Country.Empty;
                string ip = DNSObject.DoubleToIPAddress(address);
                hosts.AddFlowCorrelationRow(address, ip, ip, country.Country, country.CountryCode,
                    _ipAddressGroupCollection.FindGroup(address), now.Add(Settings.CacheExpirationDaysNotResolved),
                    now.Add(Settings.CacheDeleteDays), ip, string.Empty);
                queue.AddNetFlowAddressToResolveRow(address, (byte)DNSFunction.DNS, now);
            }
            _flowCorrelation.InsertHosts(hosts);
            _addressToResolve.AddAddresses(queue);
        }
    }
}
