/*
 * Resolves queued device names or IP addresses into NetworkDevice objects on one background thread
 * and reports each outcome through events. Callers queue work with LookupDeviceInfo, which wakes
 * the worker through Monitor.Pulse on the shared _handle lock. The worker (LookupInfo) takes items
 * through GetNextDevice and resolves names through DNS. It then finds SNMP credentials, first from
 * CredentialHint subscribers and then by testing the credential sets CredentialManager returns,
 * reads interfaces, name and vendor, and raises LookupComplete. Exit sets the quit flag under the
 * same lock, empties the queue, cancels the SNMP request in progress and wakes the worker so it
 * leaves its loop and disposes the SNMP assistant. Every event is raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Threading;
using ValteMex.CredentialSetManager;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI
{
    class DeviceLookupQueue
    {
        /// <summary>
        /// Static, so one logger is shared by all instances.
        /// </summary>
        private static Log _log = new Log();

        /// <summary>
        /// Static but set by each constructor, so every instance uses the database passed to the
        /// most recently built one; when it is null, GetVendor returns no vendor.
        /// </summary>
        static DiscoveryDB _discoveryDB;

        /// <summary>
        /// Pending device names or IP addresses, read and changed only while _handle is held.
        /// </summary>
        Queue<string> _devices;
        Thread _thread;
        CredentialManager _credentialManager = new CredentialManager();
        /// <summary>
        /// Set only by Exit and never reset, so an instance cannot be restarted once asked to quit.
        /// </summary>
        bool _quit;
        /// <summary>
        /// Created on the worker thread at the start of LookupInfo, so Exit can find it still null
        /// if called very early.
        /// </summary>
        TrafficMonitor.SNMPAssistant _snmpAssistant;

        public event EventHandler<DnsFailedEventArgs> DnsFailed;
        public event EventHandler<DeviceLookupEventArgs<NetworkDevice>> LookupComplete;
        /// <summary>
        /// Handlers can set Credentials on the shared event args. The first handler to set a
        /// non-null value ends the search.
        /// </summary>
        public event EventHandler<CredentialHintEventArgs<string>> CredentialHint;
        public event EventHandler<NewCredentialsEventArgs> NewCredentialsFound;

        /// <summary>
        /// The thread starts at once and waits for work. As a background thread it does not keep
        /// the process alive.
        /// </summary>
        public DeviceLookupQueue(DiscoveryDB discoveryDB)
        {
            _discoveryDB = discoveryDB;
            _devices = new Queue<string>();
            _thread = new Thread(LookupInfo);
            _thread.Name = "Device Lookup";
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Serves as both the lock and the monitor that the worker waits on and producers pulse.
        /// </summary>
        private object _handle = new object();
        /// <summary>
        /// Only items still waiting are checked for duplicates, so a device that is already
        /// dequeued and being looked up can be queued again.
        /// </summary>
        public void LookupDeviceInfo(string ipAddress)
        {
            lock (_handle)
            {
                // Contains takes the same lock again, which Monitor allows on the owning thread,
                // so this does not deadlock.
                if (Contains(ipAddress))
                    return;

                _devices.Enqueue(ipAddress);
                // If the worker is busy rather than waiting, the pulse is lost, but the non-empty
                // queue keeps it from waiting on its next call.
                Monitor.Pulse(_handle);
            }
        }

        /// <summary>
        /// Returns the next queued item, or null once quitting. When the queue is empty it waits
        /// once for a pulse from LookupDeviceInfo or Exit.
        /// </summary>
        private string GetNextDevice()
        {
            lock (_handle)
            {
                if (ShouldQuit())
                    return null;

                if (_devices.Count == 0)
                {
                    _log.Info("Device info lookup sleeping");
                    // Wait releases _handle while blocked and retakes it before returning, so
                    // producers can enqueue meanwhile.
                    Monitor.Wait(_handle);
                    if (ShouldQuit())
                        return null;
                }

                return _devices.Dequeue();
            }
        }

        private bool ShouldQuit()
        {
            return _quit;
        }

        /// <summary>
        /// Clearing the queue stops later items from running. Cancelling the current SNMP request
        /// shortens a probe in progress, and the pulse wakes a waiting worker so it sees _quit.
        /// </summary>
        public void Exit()
        {
            lock (_handle)
            {
                _log.Info("Asking Device info lookup to exit");
                _quit = true;
                _devices.Clear();
                if (_snmpAssistant != null)
                    _snmpAssistant.CancelCurrentRequest();
                Monitor.Pulse(_handle);
            }
        }

        private bool Contains(string ipAddress)
        {
            lock (_handle)
            {
                return _devices.Contains(ipAddress);
            }
        }

        /// <summary>
        /// Returns the first address DNS gives, or an empty string on any exception; LookupInfo
        /// treats an empty result as a failed lookup. For example, a name resolving to two
        /// addresses yields only the first.
        /// </summary>
        private static string GetDeviceIPAddress(string deviceName)
        {
            string ipAddress = string.Empty;

            try
            {
                IPHostEntry ipHost = Dns.GetHostEntry(deviceName);
                if (ipHost != null)
                    ipAddress = ipHost.AddressList[0].ToString();
            }
            catch
            {
                _log.WarnFormat("Unable to resolve ip address for {0}", deviceName);
            }
            return ipAddress;
        }

        /// <summary>
        /// Returns the first working credentials: a hint if any subscriber gives one, else the
        /// first database row, in table then row order, for which the device answers a type query.
        /// Returns null when none works or Exit is requested mid-search.
        /// </summary>
        private ISNMPCredentials FindCredentialsForDevice(string device, string deviceIP)
        {
            // First try if user know a credential hint to specify the device, asked by the name it
            // was queued with (the name its new credentials are reported under)
            var credential = RaiseCredentialHint(device);
            if (credential != null)
            {
                return credential;
            }

            // Then try to find the best set of credentials in database
            var credentialDataSet = _credentialManager.FindCredentialsByIP(deviceIP);

            foreach (DataTable table in credentialDataSet.Tables)
            {
                TrafficMonitor.SNMPVersion version;
                try
                {
                    // A table whose name GetSNMPVersion does not recognise throws and is skipped.
                    version = GetSNMPVersion(table);
                }
                catch (InvalidOperationException)
                {
                    // Could not find a supported SNMP version within the DataSet
                    continue;
                }

                foreach (DataRow row in table.Rows)
                {
                    // Checked per row so that Exit stops the probing between SNMP requests.
                    if (ShouldQuit())
                        return null;

                    // Get a component specific dataset from the generic DataSet
                    credential = GetCredentials(version, row);
                    if (credential == null)
                    {
                        _log.Error("Error getting credentials from db");
                        continue;
                    }

                    // Used as a probe: a non-empty device type means the device answered with
                    // these credentials.
                    var deviceType = _snmpAssistant.GetDeviceType(deviceIP, credential);
                    if (!string.IsNullOrEmpty(deviceType))
                    {
                        _log.InfoFormat("Found credentials for: {0}", deviceIP);
                        var credentialSetName = GetCredentialSetName(version, row);
                        // Reported under the name the device was queued with, not its resolved IP.
                        RaiseNewCredentialsFound(device, credentialSetName, version);
                        return credential;
                    }
                } // foreach (DataRow row in table.Rows)
            } // foreach (DataTable table in credentialDataSet.Tables)

            _log.InfoFormat("No credentials found for: {0}", deviceIP);
            return null;
        }

        /// <summary>
        /// Gives the name a credential set is reported under: the community string for v1/v2, the
        /// CredentialSetName column for v3.
        /// </summary>
        private static string GetCredentialSetName( TrafficMonitor.SNMPVersion version, DataRow row )
        {
            string name = string.Empty;
            switch ( version )
            {
                case TrafficMonitor.SNMPVersion.SNMP1:
                case TrafficMonitor.SNMPVersion.SNMP2:
                    name = row[ "CommunityString" ].ToString();
                    break;
                case TrafficMonitor.SNMPVersion.SNMP3:
                    name = row[ "CredentialSetName" ].ToString();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return name;
        }

        /// <summary>
        /// Builds SNMP credentials from a database row. For v1/v2 it uses only the community
        /// string. For v3, empty cells fall back to the given defaults. An ArgumentException, such
        /// as a missing column, is logged and gives null, which the caller skips.
        /// </summary>
        private static ISNMPCredentials GetCredentials( TrafficMonitor.SNMPVersion version, DataRow row )
        {
            switch ( version )
            {
                case TrafficMonitor.SNMPVersion.SNMP1:
                case TrafficMonitor.SNMPVersion.SNMP2:
                    return new SNMPCredentialsV2( row[ "CommunityString" ].ToString() );
                case TrafficMonitor.SNMPVersion.SNMP3:
                {
                    ISNMPCredentials credentials;
                    try
                    {
                        credentials = new SNMPCredentialsV3
                            {
                                UserName = GetCellValue<string>(row, "UserName", null),
                                ContextName = GetCellValue<string>(row, "ContextName", null),
                                AuthenticationPassword = GetCellValue<string>(row, "AuthenticationPassword", null),
                                AuthenticationType = GetCellValue(row, "AuthenticationType",
                                                                  TrafficMonitor.AuthenticationTypes.NoAuthentication),
                                AuthenticationKey = GetCellValue<string>(row, "AuthenticationKey", null),
                                PrivacyPassword = GetCellValue<string>(row, "PrivatePassword", null),
                                PrivacyType = GetCellValue(row, "PrivateType",
                                                           TrafficMonitor.PrivacyTypes.NoAuthentication),
                                PrivacyKey = GetCellValue<string>(row, "PrivateKey", null)
                            };
                    }
                    catch (ArgumentException exception)
                    {

                        _log.Error("Unable to retrieve SNMPv3 credentials", exception);
                        return null;
                    }
                    return credentials;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // DBNull is a valid value, but this is not type safe and implies that the client casts them correctly
        // containing them in separate DataSets would avoid making this guarantee
        private static T GetCellValue<T>( DataRow row, string column, T defaultValue )
        {
            // Empty (DBNull) cells give defaultValue. An enum type with a string cell is parsed
            // through EnumHelper. Anything else is cast directly and throws if the stored type
            // does not match T.
            Type valueType = typeof(T);

            if (row[column] == DBNull.Value)
            {
                return defaultValue;
            }

            T value;
            if (valueType.IsEnum && row[column].GetType() == typeof(string))
            {
                value = EnumHelper.ParseEnum<T>(row[column].ToString());
            }
            else
            {
                value = (T)row[column];
            }

            return value;
        }

        /// <summary>
        /// Maps a credential table name to an SNMP version. Version 1 tables are treated as SNMP2,
        /// so SNMP1 is never returned here. Unknown names throw InvalidOperationException, which
        /// FindCredentialsForDevice catches to skip the table.
        /// </summary>
        private static TrafficMonitor.SNMPVersion GetSNMPVersion( DataTable table )
        {
            TrafficMonitor.SNMPVersion version;
            switch ( table.TableName )
            {
                case "CommunityStrings":
                case "SNMP1":
                case "SNMP2":
                    version = TrafficMonitor.SNMPVersion.SNMP2;
                    break;
                case "CredentialsSetName":
                case "SNMP3":
                    version = TrafficMonitor.SNMPVersion.SNMP3;
                    break;
                default:
                    throw new InvalidOperationException( "Unknown credentials table" );
            }

            return version;
        }

        private void LookupInfo()
        {
            // The SNMP assistant is created here because its requests run on this thread.
            using (_log.Block())
            {
                // whilst the snmp assistant test connection we need the credential set that succeeded so
                // all this info needs to be passed around
                if (_snmpAssistant == null)
                    _snmpAssistant = new TrafficMonitor.SNMPAssistant();

                while (true)
                {
                    var device = GetNextDevice();
                    // Checked after GetNextDevice because that returns null, not a device, when
                    // quitting.
                    if (ShouldQuit())
                    {
                        _log.Info("Device lookup exiting");
                        break;
                    }

                    _log.InfoFormat("Looking up info for device {0}", device);

                    // get the device IP and decide if its a resolved name or hard coded IP
                    var deviceName = device;
                    var deviceIP = deviceName;
                    // A literal IP is used as it is; only names go through DNS, and a failed
                    // lookup raises DnsFailed and moves to the next item.
                    if (!ValidationHelper.IsValidIPAddress(deviceIP))
                    {
                        deviceIP = GetDeviceIPAddress(deviceName);
                        if (string.IsNullOrEmpty(deviceIP))
                        {
                            RaiseDnsFailed(deviceName);
                            continue;
                        }
                    }

                    // get the device info e.g device type and credential
                    var credentials = FindCredentialsForDevice(device, deviceIP);
                    if (credentials == null)
                    {
                        _log.WarnFormat("Could  not find credentials for {0}", deviceIP);
                        continue;
                    }

                    // get the interface info
                    var interfaces = _snmpAssistant.GetDeviceInterfaces(deviceIP, credentials);
                    // A device is reported only if it has at least one interface, and its name is
                    // then replaced by the name SNMP reports.
                    if (interfaces.Count > 0)
                    {
                        // finally build the rest of the device info and raise the event
                        deviceName = _snmpAssistant.GetDeviceName(deviceIP, credentials);
                        var vendor = GetVendor(deviceIP, credentials);
                        var netDevice = CreateDevice(deviceName, deviceIP, vendor, credentials);
                        netDevice.Interfaces.Add(interfaces);
                        RaiseDeviceLookupComplete(netDevice);
                    }
                    else
                    {
                        _log.WarnFormat("Could not retrieve interfaces for {0}", deviceIP);
                    }
                }

                // Reached only after the loop ends on quit, so the assistant is disposed on the
                // thread that used it.
                if (_snmpAssistant != null)
                    _snmpAssistant.Dispose();
            }
        }

        private static NetworkDevice CreateDevice(string deviceName, string deviceIPAddress, VendorInfo vendor, ISNMPCredentials credentials)
        {
            return new NetworkDevice(deviceName, deviceIPAddress, vendor) { Credentials = credentials };
        }

        /// <summary>
        /// Asks the device for its type again and maps that type to a vendor icon and machine type
        /// through the discovery database.
        /// </summary>
        private VendorInfo GetVendor(string ip, ISNMPCredentials credentials)
        {
            if (_discoveryDB == null)
                return null;

            var deviceType = _snmpAssistant.GetDeviceType(ip, credentials);
            var image = _discoveryDB.LookupVendorIcon(deviceType);
            var type = _discoveryDB.LookupMachineType(deviceType);
            return new VendorInfo(type, image);
        }

        private void RaiseDnsFailed(string ipAddress)
        {
            if (DnsFailed != null)
                DnsFailed(this, new DnsFailedEventArgs(ipAddress));
        }

        private void RaiseDeviceLookupComplete(NetworkDevice device)
        {
            if (LookupComplete != null)
                LookupComplete(this, new DeviceLookupEventArgs<NetworkDevice>(device));
        }

        /// <summary>
        /// Calls the handlers one at a time with the same args and stops at the first that sets
        /// Credentials. DynamicInvoke wraps any handler exception in a TargetInvocationException.
        /// </summary>
        private ISNMPCredentials RaiseCredentialHint(string device)
        {
            if (CredentialHint != null)
            {
                var eventArgs = new CredentialHintEventArgs<string>(device);
                Array.Find(CredentialHint.GetInvocationList(), del =>
                {
                    del.DynamicInvoke(this, eventArgs);
                    return eventArgs.Credentials != null;
                });

                return eventArgs.Credentials;
            }

            return null;
        }

        private void RaiseNewCredentialsFound(string device, string credentialsName, TrafficMonitor.SNMPVersion version)
        {
            if (NewCredentialsFound != null)
            {
                NewCredentialsFound(this, new NewCredentialsEventArgs(device, version, credentialsName));
            }
        }
    }
}
