using System;
using System.Collections.Generic;

using NetFlowConfigurator.Data;
using NetFlowConfigurator.Properties;
using ValteMex.NetFlow.Processing;

namespace NetFlowConfigurator
{
    /// <summary>
    /// Reading the device's identity and collectors, and the Set operations that ApplyChanges runs.
    /// Sets go through the shared Request, so an error message carries its error text.
    /// </summary>
    public partial class Configurator<T>
    {
        // RowStatus values of the collector entry.
        private const string RowStatusCreateAndGo = "4";
        private const string RowStatusDestroy = "6";

        /// <summary>The address the requests go to: the device's, with its port when one was given.</summary>
        private string DeviceAddress
        {
            get { return _device.Port.HasValue ? _device.IPAddress + ":" + _device.Port : _device.IPAddress; }
        }

        /// <summary>
        /// Joins the device to this configurator and reads its description (for the IOS version)
        /// and name. Throws an ApplicationException when the device does not answer.
        /// </summary>
        public NetworkDevice Initialize()
        {
            using (_log.Block())
            {
                if (Device == null)
                    throw new InvalidOperationException("Device is not valid");

                // The shared request is rebuilt from the current device's address and credentials.
                _request = null;
                Device.Configurator = this;

                Request.MibObject = MibObjects.SysDescr.Clone();
                Request.QueryType = QueryType.Get;
                if (!_implementor.Query(Request))
                    throw new ApplicationException(Request.ErrorCode,
                        String.Concat(Resources.ERR_APP_DEVICE_CONNECTION, Environment.NewLine, Request.ErrorMessage));

                Device.IOSVersion = IOSVersion.Parse(Request.MibObject.Value);

                Request.MibObject = MibObjects.SysName.Clone();
                if (_implementor.Query(Request))
                    Device.DeviceName = Request.MibObject.Value;

                _log.DebugFormat("Device {0}: IOS version {1}, name {2}.", Request.DeviceAddress, Device.IOSVersion, Device.DeviceName);
                return Device;
            }
        }

        /// <summary>
        /// Walks the collector entries (their row status column); each entry's OID ends in
        /// ".a.b.c.d.port".
        /// </summary>
        public IList<NetworkCollector> ReadCollectors()
        {
            using (_log.Block())
            {
                List<NetworkCollector> collectors = new List<NetworkCollector>();

                if (Device == null)
                    throw new InvalidOperationException("Device is not valid");

                string prefix = MibObjects.CollectorItem.OID + ".";
                SnmpRequest request = new SnmpRequest(DeviceAddress, _device.Credentials);
                request.MibObject = MibObjects.CollectorItem.Clone();
                request.QueryType = QueryType.GetNext;

                while (_implementor.Query(request) && request.MibObject.OID.StartsWith(prefix))
                    collectors.Add(ParseCollectorResponse(request.MibObject.OID));

                if (request.ErrorCode != 0)
                    _log.ErrorFormat("Failed to read collectors.  Error code: {0}", request.ErrorCode);

                _log.DebugFormat("Retrieved {0} collectors for device {1}.", collectors.Count, request.DeviceAddress);
                return collectors;
            }
        }

        private void EnableNetFlow(NetFlowVersion version)
        {
            using (_log.Block())
            {
                Request.MibObject = MibObjects.ExportVersion.Clone();
                Request.MibObject.Value = ((int)version).ToString();
                Request.QueryType = QueryType.Set;

                if (_implementor.Query(Request))
                    OnRaiseHandleMessage(MessageType.Info, "{0} {1}", Resources.SetFlowExportVersion, (int)version);
                else
                    OnRaiseHandleMessage(MessageType.Error, "{0} {1}", Resources.SetFlowExportVersion, Resources.Failed);
            }
        }

        /// <summary>
        /// Creates the collector entry; a host name is resolved to its address first.
        /// </summary>
        private void AddCollector(NetworkCollector collector)
        {
            using (_log.Block())
            {
                string address = GetIPAddress(collector.IPAddress);
                if (String.IsNullOrEmpty(address))
                {
                    OnRaiseHandleMessage(MessageType.Error, "\t{0} {1}", Resources.UnableToResolveAddress, collector.IPAddress);
                    return;
                }

                Request.MibObject = new MibObject(String.Format("{0}.{1}.{2}", MibObjects.CollectorItem.OID, address, collector.Port),
                                                  MibObjects.CollectorItem.Type, RowStatusCreateAndGo);
                Request.QueryType = QueryType.Set;

                if (_implementor.Query(Request))
                    OnRaiseHandleMessage(MessageType.Info, "\t{0} {1}", Resources.HostEntryAdded, collector);
                else
                    OnRaiseHandleMessage(MessageType.Error, "\t{0} {1}", Resources.HostEntryAddedFailed, collector);
            }
        }

        /// <summary>
        /// Destroys the entry read from the device; collector is the state as read.
        /// </summary>
        private void RemoveCollector(NetworkCollector collector)
        {
            using (_log.Block())
            {
                Request.MibObject = new MibObject(collector.OID, MibObjects.CollectorItem.Type, RowStatusDestroy);
                Request.QueryType = QueryType.Set;

                if (_implementor.Query(Request))
                    OnRaiseHandleMessage(MessageType.Info, "\t{0} {1}", Resources.HostEntryRemoved, collector);
                else
                    OnRaiseHandleMessage(MessageType.Error, "\t{0} {1}", Resources.HostEntryRemoveFailed, collector);
            }
        }

        /// <summary>
        /// Writes the interface's direction and reports what was enabled and what was disabled.
        /// </summary>
        private void UpdateInterface(NetworkInterface intf)
        {
            using (_log.Block())
            {
                Request.MibObject = MibObjects.NfInterfaceDirection.Clone();
                Request.MibObject.OID += "." + intf.Index;
                Request.MibObject.Value = ((int)intf.State).ToString();
                Request.QueryType = QueryType.Set;

                bool done = _implementor.Query(Request);
                MessageType type = done ? MessageType.Info : MessageType.Error;
                string result = done ? String.Empty : " " + Resources.Failed;

                if (intf.Enabled != NetworkInterfaceDirection.None)
                    OnRaiseHandleMessage(type, GetMessage(intf, intf.Enabled) + result);
                if (intf.Disabled != NetworkInterfaceDirection.None)
                    OnRaiseHandleMessage(type, GetMessage(intf, NetworkInterfaceDirection.None) + result);
            }
        }
    }
}
