/*
 * Reads and writes a network device's NetFlow settings over SNMP, sending every query through an
 * implementor of type T. ReadInterfaces walks the device's interface index table with GetNext and
 * fetches each interface's description and flow direction with separate single-object queries.
 * ApplyChanges pushes pending edits in a fixed order: the NetFlow enable step, then collectors
 * (all removals before any additions), then modified interfaces, and finally replaces Device with
 * an unmodified copy. Progress and error text go to HandleMessage subscribers. The cached
 * SnmpRequest belongs to the current Device and is dropped whenever Device is set.
 */
using System;
using System.Net;
using System.Text;
using NetToolWorks.Snmp;
using ValteMex.Logging;
using System.Collections.Generic;

using NetFlowConfigurator.Data;
using NetFlowConfigurator.Properties;
using ValteMex.NetFlow.Processing;

namespace NetFlowConfigurator
{
    public partial class Configurator<T> : IConfigurator where T : ISnmpQueryImplementor, new()
    {
        private static Log _log = new Log();
        private T _implementor;
        private NetworkDevice _device = new NetworkDevice();
        private SnmpRequest _request;

        public event EventHandler<MessageHandlerEventArgs> HandleMessage;

        public Configurator()
        {
            // For a value-type T, default(T) is not null and is used as is; for a reference type
            // it is null, so a new T is created.
            _implementor = (default(T) != null) ? default(T) : new T() ;
            _device = new NetworkDevice();
        }

        public NetworkDevice Device
        {
            get { return _device; }
            // Clearing the cached request makes the next use of Request pick up the new device's
            // address and credentials.
            set { _device = value; _request = null; }
        }

        /// <summary>
        /// Builds one SnmpRequest per device on first use and reuses it afterwards; returns null
        /// when there is no device.
        /// </summary>
        private SnmpRequest Request
        {
            get
            {
                if (_device == null)
                    return null;

                if (_request == null)
                    _request = new SnmpRequest(DeviceAddress, _device.Credentials);

                return _request;
            }
        }

        public NetworkInterfaceCollection ReadInterfaces()
        {
            using (_log.Block())
            {
                NetworkInterfaceCollection interfaces = new NetworkInterfaceCollection();

                if (Device == null)
                    throw new InvalidOperationException("Device is not valid");

                // Do a GetNext on the first entry in the ifIndex table
                Request.MibObject = MibObjects.InterfaceIndex.Clone();
                Request.QueryType = QueryType.GetNext;
                // GetNext from the table's base OID returns the table's first entry.
                _implementor.Query(Request);

                // Loop through all interfaces on this device
                while (Request.ErrorCode == 0 && Request.MibObject.OID.StartsWith(MibObjects.InterfaceIndex.OID))
                {
                    // The loop relies on each Query replacing Request.MibObject with the next
                    // object; it ends on an SNMP error or once the returned OID no longer starts
                    // with the ifIndex OID. The value of each ifIndex entry is the interface index
                    // used to build the per-interface OIDs below.
                    int interfaceIndex = int.Parse(Request.MibObject.Value);
                    // These helpers build their own requests, so the shared Request keeps its
                    // place in the walk.
                    string description = GetInterfaceDescription(interfaceIndex);
                    NetworkInterfaceDirection direction = GetDirection(interfaceIndex);
                    NetworkInterface intf = new NetworkInterface(interfaceIndex, description, direction);

                    interfaces.Add(intf);
                    // Moves the walk on to the next entry.
                    _implementor.Query(Request);
                }

                _log.DebugFormat("Retrieved {0} interfaces for device {1}.", interfaces.Count, Request.DeviceAddress);
                if (_log.IsDebugEnabled && interfaces.Count > 0)
                {
                    foreach (NetworkInterface intf in interfaces)
                        _log.Debug(String.Concat("   ", intf.ToString()));
                }

                return interfaces;
            }
        }

        /// <summary>
        /// Reads one interface's flow direction, e.g. index 3 queries the NfInterfaceDirection OID
        /// with ".3" appended. The returned integer is cast straight to the enum. On a failed query
        /// it logs the error code and returns None instead of throwing.
        /// </summary>
        private NetworkInterfaceDirection GetDirection(int index)
        {
            NetworkInterfaceDirection direction = NetworkInterfaceDirection.None;
            SnmpRequest request = new SnmpRequest(DeviceAddress, _device.Credentials);

            request.MibObject = MibObjects.NfInterfaceDirection.Clone();
            request.MibObject.OID += "." + index; // Append interface index on the end of the oid

            if (_implementor.Query(request))
                direction = (NetworkInterfaceDirection)int.Parse(request.MibObject.Value);
            else
                _log.ErrorFormat("Failed to get flow direction for interface {0}.  Error code: {1}", index, request.ErrorCode);

            return direction;
        }

        /// <summary>
        /// When the query fails it returns a generated name, the Interface resource text followed
        /// by the index (index 3 gives that text plus " 3"), so the caller always gets a string.
        /// </summary>
        private string GetInterfaceDescription(int index)
        {
            SnmpRequest request = new SnmpRequest(DeviceAddress, _device.Credentials);

            request.MibObject = MibObjects.InterfaceDesc.Clone();
            request.MibObject.OID += "." + index; // Append interface index on the end of the oid
            if (_implementor.Query(request) == false)
            {
                _log.ErrorFormat("Failed to get description for interface {0}.  Error code: {1}", index, request.ErrorCode);
                return string.Format("{0} {1}", Resources.Interface, index);
            }

            return request.MibObject.Value;
        }

        private static NetworkCollector ParseCollectorResponse(string oid)
        {
            string[] values = oid.Split('.');
            int size = values.Length;
            int port = Int32.Parse(values[size - 1]);
            string address = values[size - 5] + "." + values[size - 4] + "." + values[size - 3] + "." + values[size - 2];
            NetworkCollector collector = new NetworkCollector(port,address,oid);

            return collector;
        }

        // Removes any collectors that need to be removed
        private bool RemoveCollectors(NetworkCollector [] collectors)
        {
            using (_log.Block())
            {
                bool changed = false;
                foreach (NetworkCollector collector in collectors)
                {
                    // Any modified collector counts as a change, but its Original entry is removed
                    // only when that entry carries an OID.
                    if (collector.Modified)
                    {
                        changed = true;
                        if (!String.IsNullOrEmpty(collector.Original.OID))
                            RemoveCollector(collector.Original);
                    }
                }

                return changed;
            }
        }

        // Adds any collectors.
        private bool AddCollectors(NetworkCollector [] collectors)
        {
            using (_log.Block())
            {
                bool changed = false;
                foreach (NetworkCollector collector in collectors)
                {
                    // A modified collector that is now empty is skipped, so clearing a slot is
                    // carried out by the removal pass alone.
                    if (collector.Modified)
                    {
                        changed = true;
                        if (!NetworkCollector.IsNullOrEmpty(collector))
                            AddCollector(collector);
                    }
                }

                return changed;
            }
        }

        /// <summary>
        /// Returns an IPv4 literal unchanged and resolves a DNS name to the first address in its
        /// list, which may be IPv6. A SocketException during resolution, an IPv6 literal or any
        /// other host type yields an empty string.
        /// </summary>
        private static string GetIPAddress(string address)
        {
            UriHostNameType hostType = Uri.CheckHostName(address);
            switch (hostType)
            {
                case UriHostNameType.IPv4:
                    return address;
                case UriHostNameType.Dns:
                    IPHostEntry hostInfo;
                    try
                    {
                        hostInfo = Dns.GetHostEntry(address);
                    }
                    catch (System.Net.Sockets.SocketException)
                    {
                        return string.Empty;
                    }

                    return hostInfo.AddressList[0].ToString();
            }

            return string.Empty;
        }

        public void ApplyChanges()
        {
            using (_log.Block())
            {
                // Nothing is sent without a device or without pending edits.
                if (Device == null || !Device.Modified)
                    return;

                // The enable step is always given version 5.
                NetFlowVersion currentVersion = NetFlowVersion.Version5;

                EnableNetFlow(currentVersion);
                ApplyCollectors();
                ApplyInterfaces();

                // Reset the device to not modified
                Device = new NetworkDevice(Device.Name, Device.Credentials);

                // Reassigning Device above also discards the cached request, so later queries
                // start from a fresh one.
                OnRaiseHandleMessage(MessageType.Info, Resources.Complete);
                OnRaiseHandleMessage(MessageType.Info, "\r\n\r\n" + Resources.ChangeAppliedToRunningConfiguration);
            }
        }

        private void ApplyInterfaces()
        {
            // Get changed interfaces
            List<NetworkInterface> changedInterfaces = new List<NetworkInterface>();
            // Copied into a list so that ForEach can pass each modified interface to
            // UpdateInterface.
            changedInterfaces.AddRange(Device.Interfaces.GetModified());

            // When no interface changed, neither the heading nor the blank line is sent.
            if (changedInterfaces.Count > 0)
            {
                OnRaiseHandleMessage(MessageType.Info, Resources.InterfaceChangesMade);
                changedInterfaces.ForEach(UpdateInterface);
                OnRaiseHandleMessage(MessageType.Info, Environment.NewLine);
            }
        }

        /// <summary>
        /// Builds one tab-indented summary line; for Both it is the Enabling, Ingress, "and",
        /// Egress texts, then " on " and the interface's ToString. A direction outside the four
        /// cases leaves only " on " and the interface.
        /// </summary>
        private static string GetMessage(NetworkInterface intf, NetworkInterfaceDirection changeState)
        {
            StringBuilder sb = new StringBuilder();

            switch (changeState)
            {
                case NetworkInterfaceDirection.Both:
                    sb.AppendFormat("\t{0} {1} and {2}", Resources.Enabling, Resources.Ingress, Resources.Egress);
                    break;
                case NetworkInterfaceDirection.IngressOnly:
                    sb.AppendFormat("\t{0} {1}", Resources.Enabling,Resources.Ingress);
                    break;
                case NetworkInterfaceDirection.EgressOnly:
                    sb.AppendFormat("\t{0} {1}", Resources.Enabling, Resources.Egress);
                    break;
                case NetworkInterfaceDirection.None:
                    sb.AppendFormat("\t{0}", Resources.DisablingNetFlow);
                    break;
            }
            
            sb.AppendFormat(" on {0}", intf);

            return sb.ToString();
        }

        private void ApplyCollectors()
        {
            using (_log.Block())
            {
                bool isRemoved;
                bool isAdded;
                // Both collector slots go through removal before either goes through addition, so
                // an old entry is removed before its replacement is added.
                NetworkCollector[] collectors ={_device.Collector1, _device.Collector2} ;

                // Disable
                isRemoved = false;
                isRemoved = RemoveCollectors(collectors);

                // Enable
                isAdded = false;
                isAdded = AddCollectors(collectors);

                // A trailing blank line is sent only when either pass saw a modified collector.
                if (isRemoved || isAdded)
                    OnRaiseHandleMessage(MessageType.Info, Environment.NewLine);
            }
        }

        private void OnRaiseHandleMessage(MessageType type, string format, params object[] parameters)
        {
            // Formatting uses string.Format, so literal braces in format must be doubled.
            OnRaiseHandleMessage(type, string.Format(format, parameters));
        }

        /// <summary>
        /// Without subscribers nothing happens. Error messages get the current request's
        /// ErrorMessage appended on a new, tab-indented line.
        /// </summary>
        protected virtual void OnRaiseHandleMessage(MessageType type, string message)
        {
            if (HandleMessage != null)
            {
                if (type == MessageType.Error)
                    message += Environment.NewLine + "\t" + Request.ErrorMessage;

                HandleMessage(this, new MessageHandlerEventArgs(message, type));
            }
        }
    }
}
