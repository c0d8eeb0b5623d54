using System;


namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// An immutable record of one address range, from a start to an end sort value, with the name
    /// and code of the country it belongs to. The constructor rejects negative bounds and null
    /// strings, but it does not check that start is at most end. Empty is the shared result for no
    /// match.
    /// </summary>
    internal sealed class IP2Country
    {
        private double ipAddressSortStart;
        private double ipAddressSortEnd;
        private string country;
        private string countryCode;
        private static IP2Country empty;


        public IP2Country(double ipAddressSortStart, double ipAddressSortEnd, String country, String countryCode)
        {
            if (ipAddressSortStart < 0)
            {
                throw new ArgumentException("Invalid country range start address", "ipAddressSortStart");
            }
            if (ipAddressSortEnd < 0)
            {
                throw new ArgumentException("Invalid country range end address", "ipAddressSortEnd");
            }
            if (country == null) { throw new ArgumentNullException("country"); }
            if (countryCode == null) { throw new ArgumentNullException("countryCode"); }

            this.ipAddressSortStart = ipAddressSortStart;
            this.ipAddressSortEnd = ipAddressSortEnd;
            this.country = country;
            this.countryCode = countryCode;
        }


        /// <summary>
        /// Built on first use with bounds 0 to 0 and empty strings. GetCountry returns this
        /// instance when no range holds an address.
        /// </summary>
        public static IP2Country Empty { get { return empty ?? (empty = new IP2Country(0, 0, string.Empty, string.Empty)); } }

        public double IPAddressSortStart { get { return ipAddressSortStart; } }

        public double IPAddressSortEnd { get { return ipAddressSortEnd; } }

        public string Country { get { return country; } }

        public string CountryCode { get { return countryCode; } }



    }
}
