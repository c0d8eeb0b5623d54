/*
 * Reads device information over SNMP through a COM client: the system name and object ID, the
 * interface count, the interface list with descriptions, and one interface's octet counters. Every
 * query runs on a single shared request template. The code sets the address, applies the caller's
 * credentials, fills the OID list, queries with the request's Clone and reads the response items
 * by position. The template keeps its state between calls, so calls on one instance must run one
 * at a time.
 */
using System;
using SNMPV7Lib;
using System.Runtime.InteropServices;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using ValteMex.Logging;
using ValteMex.Common;
namespace TrafficMonitor
{
    public class SNMPAssistant : DisposableBase
    {
        private static Log _log = new Log();
        /// <summary>
        /// Runs each query and holds the last response, which the methods read right after
        /// querying. Dispose sets this to null, and CancelCurrentRequest checks for that.
        /// </summary>
        private SNMPV7Lib.SNMPClass _snmpObject;
        /// <summary>
        /// Its address, credentials, query type and OID list persist between calls. A method that
        /// leaves one of them unset inherits the value from the previous call.
        /// </summary>
        private SNMPV7Lib.SNMPRequestClass _snmpRequest;

        /// <summary>
        /// MIB-II scalars (sysName, sysObjectID, ifNumber), each with the .0 instance suffix and
        /// read by a single get.
        /// </summary>
        private const string SysNameOIDPath = "1.3.6.1.2.1.1.5.0";
        private const string sysObjectIDPath = "1.3.6.1.2.1.1.2.0";
        private const string IfNumberOIDPath = "1.3.6.1.2.1.2.1.0";
        /// <summary>
        /// These are ifTable column prefixes ending in a dot, so an interface index can be
        /// appended: IfDescrIndexPath + 3 gives 1.3.6.1.2.1.2.2.1.2.3.
        /// </summary>
        private const string IfIndexPath = "1.3.6.1.2.1.2.2.1.1.";
        private const string IfDescrIndexPath = "1.3.6.1.2.1.2.2.1.2.";
        private const string IfInOctetsIndexPath = "1.3.6.1.2.1.2.2.1.10.";
        private const string IfOutOctetsIndexPath = "1.3.6.1.2.1.2.2.1.16.";

        public SNMPAssistant()
        {
            _snmpObject = new SNMPV7Lib.SNMPClass();
            _snmpObject.RegString = "{BF6DDDA6-6192-4623-BD2D-B9F38B919513}";
            _snmpRequest = new SNMPV7Lib.SNMPRequestClass();
        }

        /// <summary>
        /// Releases both COM objects only on explicit disposal and nulls the fields, so no query
        /// method may run afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Marshal.IsComObject(_snmpObject))
                    Marshal.ReleaseComObject(_snmpObject);
                _snmpObject = null;
                if (Marshal.IsComObject(_snmpRequest))
                    Marshal.ReleaseComObject(_snmpRequest);
                _snmpRequest = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from another thread, which may find the assistant already disposed by its owner.
        /// </summary>
        public void CancelCurrentRequest()
        {
            // Reads the field once so the null check and Cancel use the same reference, even if
            // Dispose clears the field in between.
            var snmpObject = _snmpObject;
            if (snmpObject != null)
                snmpObject.Cancel();
        }

        /// <summary>
        /// Success is judged by Query's result alone. The query type is not set here, so the query
        /// runs with whatever the previous call left.
        /// </summary>
        public string GetDeviceName(string ip, ISNMPCredentials credentials)
        {
             _snmpRequest.OIDs.Clear();

            // Let'add some OIDs to our request;
            _snmpRequest.IPAddress = ip;

            _snmpRequest.Multithreaded = false;
            credentials.ApplyTo(_snmpRequest);
            _snmpRequest.OIDs.Add(SysNameOIDPath, string.Empty, _VAL_TYPES.ASN_OCTET_STR);
            // When Query returns false, the caller gets the ip string back as the name.
            string returnValue = ip;
            if ((_snmpObject.Query(_snmpRequest.Clone, false)))
            {
                returnValue = _snmpObject.Response.OIDs.get_Item(0).Value;
            }

            _snmpRequest.OIDs.Clear();
            return returnValue;
        }

        /// <summary>
        /// Reads ifNumber. Returns 0 in four cases: Query fails, the device reports an error (which
        /// is logged), the value is empty, or the value is not an integer, since TryParse then sets
        /// id to 0.
        /// </summary>
        public int GetInterfaceCount(string ip, ISNMPCredentials credentials)
        {
            _snmpRequest.OIDs.Clear();
            // Let'add some OIDs to our request;
            _snmpRequest.IPAddress = ip;
            credentials.ApplyTo(_snmpRequest);
            
            _snmpRequest.Multithreaded = false;
            _snmpRequest.QueryType = SWQueryTypeEnum.SWQTGET;
            _snmpRequest.OIDs.Add(IfNumberOIDPath, string.Empty, _VAL_TYPES.ASN_INTEGER);
            if (!(_snmpObject.Query(_snmpRequest.Clone, false)) || _snmpObject.Response.ErrorNumber != 0)
            {
                if (_snmpObject.Response.ErrorNumber != 0)
                    _log.ErrorFormat("GetInterfaceCount SNMPRequest for {0}: {1} - {2}", _snmpObject.Response.IPAddress, _snmpObject.Response.ErrorNumber, _snmpObject.Response.ErrorDescription);
                return 0;
            }

            string idStr = _snmpObject.Response.OIDs.get_Item(0).Value;
            if (idStr == string.Empty)
                return 0;

            int id;
            int.TryParse(idStr, out id);
            _snmpRequest.OIDs.Clear();
            return id;
        }

        /// <summary>
        /// Walks the ifIndex column, then runs one ifDescr get per interface. These gets reuse the
        /// address, credentials and get query type that GetInterfaceSNMPList leaves on the
        /// template. For 4 interfaces that is 5 walk queries, the last of which leaves the column,
        /// plus 4 description queries.
        /// </summary>
        public NetworkInterfaceInfoCollection GetDeviceInterfaces(string ip, ISNMPCredentials credentials)
        {
            NetworkInterfaceInfoCollection nics = GetInterfaceSNMPList(credentials, ip);
            foreach (NetworkInterfaceInfo nic in nics)
            {
                // Appends to the OID list, so the list must be empty here; it is cleared after each
                // pass, failed or not, which keeps it to one OID.
                _snmpRequest.OIDs.Add(IfDescrIndexPath + nic.SnmpIndex.ToString(), string.Empty, _VAL_TYPES.ASN_OCTET_STR);
                if (!(_snmpObject.Query(_snmpRequest.Clone, false)) || _snmpObject.Response.ErrorNumber != 0)
                {
                    _snmpRequest.OIDs.Clear();
                    continue;
                }
                OID oid = _snmpObject.Response.OIDs.get_Item(0);
                if (!string.IsNullOrEmpty(oid.Value))
                    nic.InterfaceName = oid.Value;

                _snmpRequest.OIDs.Clear();
            }
            _snmpRequest.OIDs.Clear();
            return nics;
        }

        /// <summary>
        /// Each pass queries from the last OID seen and adds the returned ifIndex value as an
        /// interface. The walk advances one row per query until a reply leaves the column or a
        /// query fails. Either exit returns the interfaces found so far, with the query type set
        /// back to get.
        /// </summary>
        private NetworkInterfaceInfoCollection GetInterfaceSNMPList(ISNMPCredentials credentials, string ip)
        {
            NetworkInterfaceInfoCollection nicCollection = new NetworkInterfaceInfoCollection();
            _snmpRequest.IPAddress = ip;

            credentials.ApplyTo(_snmpRequest);

            _snmpRequest.Multithreaded = false;
            _snmpRequest.QueryType = SWQueryTypeEnum.SWQTWALK;
            _snmpRequest.OIDs.Clear();
            _snmpRequest.OIDs.Add(IfIndexPath, string.Empty, _VAL_TYPES.ASN_INTEGER);
            while (true)
            {
                if(!(_snmpObject.Query(_snmpRequest.Clone, false)) || _snmpObject.Response.ErrorNumber != 0)
                {
                    if (_snmpObject.Response.ErrorNumber != 0)
                        _log.ErrorFormat("GetInterfaceSNMPList SNMPRequest for {0}: {1} - {2}", _snmpObject.Response.IPAddress, _snmpObject.Response.ErrorNumber, _snmpObject.Response.ErrorDescription);
                    _snmpRequest.QueryType = SWQueryTypeEnum.SWQTGET;
                    return nicCollection;
                }

                OID oid = _snmpObject.Response.OIDs.get_Item(0);
                // The prefix's trailing dot matters: 1.3.6.1.2.1.2.2.1.10.2 (ifInOctets) matches
                // up to ...2.2.1.1 but has no dot after it, so it ends the walk.
                if (!oid.OID.StartsWith(IfIndexPath))
                    break;

                // A non-numeric value is logged and skipped, and the walk continues from this OID.
                try
                {
                    NetworkInterfaceInfo nic = new NetworkInterfaceInfo();
                    nic.SnmpIndex = Convert.ToInt32(oid.Value);
                    // A placeholder built from the resource label and the index.
                    // GetDeviceInterfaces replaces it with ifDescr when that get returns a
                    // non-empty value.
                    nic.InterfaceName = string.Format(ValteMex.NetFlowRealtime.UI.Resources.Strings.InterfaceLabel, nic.SnmpIndex);
                    nicCollection.Add(nic);
                }
                catch (FormatException)
                {
                    _log.ErrorFormat("Error getting snmp index from response for interface");
                }

                // Swapping in the OID just returned makes the next query start from it.
                _snmpRequest.OIDs.Clear();
                _snmpRequest.OIDs.Add(oid.OID, string.Empty, _VAL_TYPES.ASN_INTEGER);
            }

            _snmpRequest.OIDs.Clear();
            _snmpRequest.QueryType = SWQueryTypeEnum.SWQTGET;
            return nicCollection;
        }

        /// <summary>
        /// Reads the ifInOctets and ifOutOctets counters of one interface in a single get. Returns
        /// false, with both counters 0, when the query fails or the device reports an error.
        /// </summary>
        public bool GetInterfaceOctets(string ip, ISNMPCredentials credentials, int snmpIndex, out long inOctets, out long outOctets)
        {
            inOctets = 0;
            outOctets = 0;
            _snmpRequest.OIDs.Clear();
            _snmpRequest.IPAddress = ip;
            credentials.ApplyTo(_snmpRequest);

            _snmpRequest.Multithreaded = false;
            _snmpRequest.QueryType = SWQueryTypeEnum.SWQTGET;
            // Both counters go into one request and are read back by position: item 0 is in, item
            // 1 is out.
            _snmpRequest.OIDs.Add(IfInOctetsIndexPath + snmpIndex, string.Empty, _VAL_TYPES.ASN_INTEGER);
            _snmpRequest.OIDs.Add(IfOutOctetsIndexPath + snmpIndex, string.Empty, _VAL_TYPES.ASN_INTEGER);
            bool ok = _snmpObject.Query(_snmpRequest.Clone, false) && _snmpObject.Response.ErrorNumber == 0;
            _snmpRequest.OIDs.Clear();
            if (!ok)
            {
                return false;
            }

            // The non-short-circuit & runs both TryParse calls, so both out values are set. The
            // result is true only if both parse. MIB-II defines these as 32-bit counters, so
            // values up to 4294967295 fit in a long.
            return long.TryParse(_snmpObject.Response.OIDs.get_Item(0).Value, out inOctets) &
                   long.TryParse(_snmpObject.Response.OIDs.get_Item(1).Value, out outOctets);
        }

        /// <summary>
        /// Takes the interface index from the OID's last component. If nics contains it, sets
        /// InTraffic for an ifInOctets OID or OutTraffic for an ifOutOctets OID. For example,
        /// 1.3.6.1.2.1.2.2.1.10.3 sets InTraffic of index 3. Int64.Parse throws on a non-numeric
        /// value.
        /// </summary>
        private static void AssignValue(NetworkInterfaceInfoCollection nics, OID oid)
        {
            int id = GetIndex(oid.OID);

            if (nics.Contains(id))
            {
                NetworkInterfaceInfo info = nics[id];
                if (oid.OID.StartsWith(IfInOctetsIndexPath))
                {
                    info.InTraffic = Int64.Parse(oid.Value);
                }
                else if (oid.OID.StartsWith(IfOutOctetsIndexPath))
                {
                    info.OutTraffic = Int64.Parse(oid.Value);
                }
            }
        }

        /// <summary>
        /// Returns the sysObjectID value, or an empty string when the query fails or the device
        /// reports an error.
        /// </summary>
        public string GetDeviceType(string ip, ISNMPCredentials credentials)
        {
            // prepare query...
            _snmpRequest.Multithreaded = false;
            // The query type is not set here either, so the previous call's type applies.
            _snmpRequest.IPAddress = ip;
            credentials.ApplyTo(_snmpRequest);
            _snmpRequest.OIDs.Clear();
            _snmpRequest.OIDs.Add(sysObjectIDPath, string.Empty, _VAL_TYPES.ASN_OCTET_STR);
            
            // make query...
            bool answered = _snmpObject.Query(_snmpRequest.Clone, false);

            // get the device type...
            string ret = string.Empty;
            if (answered && _snmpObject.Response.ErrorNumber == 0)
                ret = _snmpObject.Response.OIDs.get_Item(0).Value.ToString();

                // done....
            return ret;
        }

        /// <summary>
        /// Parses the text after the last dot, so 1.3.6.1.2.1.2.2.1.16.7 gives 7. A string with no
        /// dot is parsed whole. A non-numeric tail gives 0, because TryParse sets its out value to
        /// 0 on failure.
        /// </summary>
        private static int GetIndex(string p)
        {
            string idStr = p.Substring(p.LastIndexOf(".") + 1);
            int id = -1;
            int.TryParse(idStr, out id);
            return id;
        }
    }
}
