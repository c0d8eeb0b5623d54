/*
 * Maps the column names used in flow query results to display labels taken from the Strings
 * resources. The constants name the columns, and the static constructor fills the lookup table
 * once, before the class is first used. GetDisplayName then answers from that table.
 */
using System.Collections.Generic;

namespace ValteMex.NetFlow.Core.Access
{
    /// <summary> 
    /// Helper to assist in mapping the properties in table columns to their display name
    /// </summary>
    static class ColumnHelper
    {
        /// <summary>
        /// Application and Protocol have no entry in the display table, so GetDisplayName returns
        /// false for them.
        /// </summary>
        public const string Application = "Application";
        public const string Protocol = "Protocol";
        public const string TotalBytes = "TotalBytes";
        public const string TotalPackets = "TotalPackets";
        public const string SourcePort = "SourcePort";
        /// <summary>
        /// The value is the FlowStats column name DestPort, not the constant's own name.
        /// </summary>
        public const string DestinationPort = "DestPort";
        public const string IPAddress = "IPAddress";
        public const string DestinationIP = "DestIPAddress";
        public const string DestinationHostname = "DestHostname";
        public const string SourceIP = "SourceIPAddress";
        public const string SourceHostname = "SourceHostname";
        public const string DomainName = "DomainName";
        public const string Traffic = "Traffic";

        private static Dictionary<string, string> _columnNames;

        static ColumnHelper()
        {
            // Add throws on a repeated key, so each constant may be added here only once.
            _columnNames = new Dictionary<string, string>();
            _columnNames.Add(TotalBytes, Resources.Strings.TotalTraffic);
            _columnNames.Add(TotalPackets, Resources.Strings.TotalPackets);
            _columnNames.Add(SourcePort, Resources.Strings.SourcePort);
            _columnNames.Add(IPAddress, Resources.Strings.IPAddress);
            _columnNames.Add(DestinationIP, Resources.Strings.DestinationIP);
            _columnNames.Add(DestinationPort, Resources.Strings.DestinationPort);
            _columnNames.Add(DestinationHostname, Resources.Strings.DestinationHostname);
            _columnNames.Add(SourceIP, Resources.Strings.SourceIP);
            _columnNames.Add(SourceHostname, Resources.Strings.SourceHostname);
            _columnNames.Add(DomainName, Resources.Strings.DomainName);
            _columnNames.Add(Traffic, Resources.Strings.Traffic);

        }

        /// <summary>
        /// Get the readable name of the column
        /// </summary>
        public static bool GetDisplayName(string columnName, out string name)
        {

            // Returns false and sets name to null for a column that is not listed; a null
            // columnName throws ArgumentNullException.
            return _columnNames.TryGetValue(columnName, out name);
        }
    }
}
