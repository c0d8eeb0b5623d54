/*
 * Looks up the country range for an address sort value. Refresh drains a reader into a dictionary
 * keyed by range start and copies the keys into a list. GetCountry binary-searches that list for
 * the nearest start at or below the value, then checks that range's end.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;


namespace ValteMex.NetFlow.Processing
{
    internal class IP2CountryCollection : IIP2CountryCollection
    {
        private static readonly Log log = new Log();
        private List<Double> ip2CList = new List <Double>();
        private Dictionary<Double, IP2Country> ip2CountryCacheList = new Dictionary<double, IP2Country>();


        public IP2CountryCollection(IIP2CountryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            Refresh(reader);
        }


        public void Refresh(IIP2CountryReader reader)
        {
            using (log.Block("Refresh"))
            {
                if (reader == null) { throw new ArgumentNullException("reader"); }

                IP2Country country;
                ip2CountryCacheList.Clear();
                while ((country = reader.ReadCountry()) != null)
                {
                    // A duplicate start makes Add throw ArgumentException, and the list still
                    // holds the old starts.
                    ip2CountryCacheList.Add(country.IPAddressSortStart, country);
                }
                ip2CList.Clear();
                // The keys are copied in the order the dictionary yields them, with no sort, while
                // BinarySearch needs them in ascending order.
                ip2CList.AddRange(ip2CountryCacheList.Keys);
                ip2CList.TrimExcess();

                log.DebugFormat("IP2Country links={0}", ip2CList.Count);
            }
        }


        public IP2Country GetCountry(double ipAddressSort)
        {
            int match = ip2CList.BinarySearch(ipAddressSort);
            if (match >= 0)
            {
                double key = ip2CList[match];
                return ip2CountryCacheList[key];
            }
            // see MSDN documentation for List<>.BinarySearch.
            match = (match ^ -1) - 1;
            if (match >= 0 && match <= ip2CList.Count)
            {
                double key = ip2CList[match];
                if (ipAddressSort >= ip2CountryCacheList[key].IPAddressSortStart &&
                    ipAddressSort <= ip2CountryCacheList[key].IPAddressSortEnd)
                {
                    return ip2CountryCacheList[key];
                }
            }

            return IP2Country.Empty;
        }
    }
}
