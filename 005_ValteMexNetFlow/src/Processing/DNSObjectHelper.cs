namespace ValteMex.NetFlow.Processing
{
    using System;

    /// <summary>
    /// Provide helper methods for DNS.
    /// </summary>
    internal class DNSObjectHelper : IDNSObjectHelper
    {
        private ITLDomainCache tlDomainCache;

        public DNSObjectHelper(ITLDomainCache tlDomainCache)
        {
            if (tlDomainCache == null) { throw new ArgumentNullException("tlDomainCache"); }
            this.tlDomainCache = tlDomainCache;
        }


        /// <summary>
        /// Parses a hostname for the domain value, e.g.
        /// "mail.boogle.eu.org" returns "boogle.eu.org"
        /// "www.webdesigns.nhs.uk" returns "webdesigns.nhs.uk"
        /// "z-wur1-test.test1.level3.net" returns "test1.level3.net"
        /// If no domain was found, returns <see cref="string.Empty"/>
        /// </summary>
        /// <param name="hostName">The hostname to parse</param>
        public string ParseDomain(string hostName)
        {
            // A null host name throws, but an empty one just yields an empty domain.
            if (hostName == null) { throw new ArgumentNullException("hostName"); }
            string temp = hostName;
            if (hostName.Length == 0) { return string.Empty; }
            // A position of 0 or less means there is no dot, or only a leading one, so no TLD can
            // be split off.
            int pos = temp.LastIndexOf('.');
            if (pos <= 0) { return string.Empty; }
            string TLD = temp.Substring(pos + 1).ToLower(); // Need domain ("com") without the dot, and in lower case
            temp = temp.Substring(0, pos);
            string domain;
            int domainOffset;
            // Only domainOffset decides the result. 0 and 1 give an empty string, 2 to 8 keep that
            // many trailing labels, and any other value prefixes "?." to the cached domain.
            this.tlDomainCache.TryFind(TLD, out domain, out domainOffset);
            switch (domainOffset)
            {
                case 0:
                    // Not found / TLD is invalid
                    return string.Empty;
                case 1:
                    // Just by TLD
                    return string.Empty;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    // Get appropriate parts of hostname
                    return GetDomain(hostName, temp, domainOffset);
                default:
                    return string.Format("{0}.{1}", "?", domain);
            }
        }


        /// <summary>
        /// Keeps the last `offset` dot-separated labels of hostName. strHostname must be a prefix
        /// of hostName with the TLD removed, so dot positions found in it are also valid in
        /// hostName. For example, with "mail.boogle.eu.org", "mail.boogle.eu" and offset 3, the
        /// dots are at 11 and then 4, giving "boogle.eu.org".
        /// </summary>
        private static string GetDomain(string hostName, string strHostname, int offset)
        {
            int i;
            int newPos = 0;
            for (i = 2; i <= offset; i++)
            {
                int pos3 = strHostname.LastIndexOf('.');
                // If there are fewer labels than offset, the search stops early. It returns the
                // labels found so far, or the whole host name when not even one more dot exists.
                if (pos3 <= 0) { break; }
                strHostname = hostName.Substring(0, pos3);
                newPos = pos3;
            }
            if (newPos != 0) { return hostName.Substring(newPos + 1); }
            else { return hostName; }
        }
    }
}
