/*
 * Describes one managed device: a host name and IP address kept in step through validation or DNS,
 * SNMP credentials, and interfaces and collectors loaded lazily from an attached IConfigurator.
 * Validation failures are recorded per field ("Device" or "Credentials") in a small error table,
 * with ErrorStateChanged raised whenever that table changes, and IsValid holds only while the
 * table is empty. Changes reported by interfaces or collectors pass through OnChanging, which
 * recomputes Modified and raises Changed. Interfaces and collectors stay null until Configurator
 * is set, and setting it again discards the cached lists so they are read afresh.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using NetFlowConfigurator.Properties;
using NetFlowConfigurator.Utility;

namespace NetFlowConfigurator.Data
{
    [DebuggerDisplay("Name = {Name}, IP = {IPAddress}")]
    public class NetworkDevice
    {
        #region Constructors
        /// <summary>
        /// Empty strings rather than null keep ToString working, but the Name and IPAddress getters
        /// throw until real values are assigned.
        /// </summary>
        public NetworkDevice()
        {
            _hostname = String.Empty;
            _ipAddress = String.Empty;
        }

        /// <summary>
        /// Goes through the Name setter, so a host name is resolved by DNS here and the constructor
        /// throws on an empty, invalid or unresolvable entry.
        /// </summary>
        public NetworkDevice(string hostOrIPAddress)
        {
            Name = hostOrIPAddress;
        }

        public NetworkDevice(string hostOrIPAddress, ISnmpCredentials credentials)
            : this(hostOrIPAddress)
        {
            Credentials = credentials;
        }

        /// <summary>
        /// Stores both values as given, with no validation, no DNS lookup and no error recorded.
        /// </summary>
        public NetworkDevice(string name, string ipAddress)
        {
            _hostname = name;
            _ipAddress = ipAddress;
        } 
        #endregion

        #region Events
        /// <summary>
        /// Collects all error state changes
        /// </summary>
        public event EventHandler ErrorStateChanged;

        /// <summary>
        /// The event will invoke when data that requires saving changes
        /// </summary>
        public event EventHandler Changed;
        #endregion

        #region Properties

        [XmlAttribute("IPAddress")]
        public string IPAddress
        {
            get
            {
                // Reading an unset address records a "Device" error and raises ErrorStateChanged
                // before throwing.
                if (string.IsNullOrEmpty(_ipAddress))
                    throw SetError("Device", Resources.DeviceNotSpecified);

                return _ipAddress;
            }
            set
            {
                // Assigning the current value does nothing, so it neither validates nor clears an
                // existing error.
                if (_ipAddress != value)
                {
                    if (string.IsNullOrEmpty(value))
                        throw SetError("Device", Resources.DeviceNotSpecified);

                    if (!Validation.ValidIP(value))
                        throw SetError("Device", Resources.ERR_APP_INVALID_HOST_IP_ENTRY);

                    // A valid address clears the "Device" error, a key the Name setter also uses,
                    // so either setter can clear an error left by the other.
                    SetError("Device", (string)null);
                    _ipAddress = value;
                }
            }
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_hostname))
                    throw SetError("Device", Resources.DeviceNotSpecified);

                return _hostname;
            }
            set
            {
                if (_hostname != value)
                {
                    if (string.IsNullOrEmpty(value))
                        throw SetError("Device", Resources.DeviceNotSpecified);

                    try
                    {
                        // An IP literal becomes both host name and address; anything else is
                        // resolved, taking the first address DNS returns and the host name DNS
                        // reports, which can differ from the text entered.
                        if (Validation.IsValidIPAddress(value))
                        {
                            _ipAddress = _hostname = value;
                        }
                        else
                        {
                            IPHostEntry remoteEntry = Dns.GetHostEntry(value);

                            _ipAddress = remoteEntry.AddressList[0].ToString();
                            _hostname = remoteEntry.HostName;
                        }

                        SetError("Device", (string)null);
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        // Lookup failures record the "Device" error and are rethrown as a
                        // WarningException with the invalid-entry message, keeping the original as
                        // the inner exception.
                        throw SetError("Device", new WarningException(Resources.ERR_APP_INVALID_HOST_IP_ENTRY, se));
                    }
                    catch (ArgumentException ae)
                    {
                        // Argument errors from the lookup are handled the same way.
                        throw SetError("Device", new WarningException(Resources.ERR_APP_INVALID_HOST_IP_ENTRY, ae));
                    }
                }
            }
        }

        [XmlIgnore]
        public ISnmpCredentials Credentials
        {
            get { return _credentials; }
            set
            {
                // Only a different instance is processed; the new credentials' ErrorStateChanged
                // is hooked so later changes to them update this device's "Credentials" error, and
                // null is recorded as empty credentials.
                if (!ReferenceEquals(_credentials, value))
                {
                    _credentials = value;

                    if (_credentials != null)
                    {
                        _credentials.ErrorStateChanged += OnCredentialsErrorStateChanged;
                        if (!_credentials.IsValid)
                            SetError("Credentials", Resources.EmptyCredentials);
                        else
                            SetError("Credentials", (string)null);
                    }
                    else
                        SetError("Credentials", Resources.EmptyCredentials);
                }
            }
        }

        [XmlAttribute("DeviceName")]
        public string DeviceName
        {
            // Stored as given; unlike Name it is not validated or resolved.
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("Port")]
        public ushort? Port
        {
            // Null means no port has been set.
            get { return _port; }
            set { _port = value; }
        } 
        #endregion

        #region Internal Properties

        [XmlIgnore]
        internal IConfigurator Configurator
        {
            get { return _configurator; }
            set
            {
                // A device (re)joined to its configurator reads its interfaces and collectors afresh.
                _configurator = value;
                _nics = null;
                _collectors = null;
            }
        }

        #endregion

        #region Public Properties

        [XmlIgnore]
        public IOSVersion IOSVersion
        {
            get { return _version; }
            set { _version = value; }
        }

        public NetworkInterfaceCollection Interfaces
        {
            get
            {
                // Without a configurator there is nothing to read from, so null is returned rather
                // than an empty collection.
                if (_configurator == null)
                    return null;

                if (_nics == null)
                {
                    // Read once per configurator; subscribing to Changed lets interface edits
                    // update Modified.
                    _nics = _configurator.ReadInterfaces();
                    _nics.Changed += OnChanging;
                }
                return _nics;
            }
        }

        public NetworkCollector Collector1
        {
            get
            {
                if (_configurator == null)
                    return null;

                // Collector1 and Collector2 are entries 0 and 1 of the collector list, which
                // GetCollector reads or extends.
                return GetCollector(0);
            }
        }

        public NetworkCollector Collector2
        {
            get
            {
                if (_configurator == null)
                    return null;

                return GetCollector(1);
            }
        }

        public bool Modified
        {
            get { return _modified; }
        }

        public bool IsValid
        {
            // Only the "Device" and "Credentials" keys are ever stored, so at most two errors can
            // block validity.
            get { return errorContainer.Count == 0; }
        }

        #endregion

        #region Virtual Event Handlers

        /// <summary>
        /// tracks changes made to the Network Device, and 
        /// launches the Changed Event.
        /// </summary>
        /// <param name="sender">The object which contains the event</param>
        /// <param name="e">EventArgs</param>
        protected virtual void OnChanging(object sender, EventArgs e)
        {
            // Modified is recomputed from all parts on each change, so it turns false again when
            // edits are undone; reading Collector1 and Collector2 may read the collector list or
            // append collectors, and interfaces count only once loaded.
            _modified = Collector1.Modified || Collector2.Modified || (_nics != null && _nics.Modified);
            OnChanged(e);
        }

        /// <summary>
        /// Changed Event Fire.
        /// </summary>
        /// <param name="e">EventArgs for the Event</param>
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        protected virtual void OnCredentialsErrorStateChanged(object sender, EventArgs e)
        {
            // Re-checks the credentials the device now holds, not the sender.
            if (!Credentials.IsValid)
                SetError("Credentials", Resources.EmptyCredentials);
            else
                SetError("Credentials", (string)null);
        }

        protected virtual void OnErrorStateChanged(EventArgs e)
        {
            if (ErrorStateChanged != null)
                ErrorStateChanged(this, e);
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // A host name that differs from its address gives "name (address)"; when Name was set
            // from an IP literal both fields match and only the address is shown.
            if (!string.IsNullOrEmpty(_hostname) && !string.IsNullOrEmpty(_ipAddress) && _hostname != _ipAddress)
                return String.Format("{0} ({1})", _hostname, _ipAddress);

            if (!string.IsNullOrEmpty(_ipAddress))
                return _ipAddress;

            if (!string.IsNullOrEmpty(_hostname))
                return _hostname;

            return base.ToString();
        }

        private NetworkCollector GetCollector(int index)
        {
            // The first call reads from the configurator and hooks Changed on every collector
            // read.
            if (_collectors == null)
            {
                _collectors = this.Configurator.ReadCollectors();

                foreach (var collector in _collectors)
                    collector.Changed += OnChanging;

            }
            // When the list is too short, one new NetworkCollector is appended and hooked; for
            // index 1 with one collector read, the new one becomes Collector2.
            if (_collectors.Count <= index)
            {
                NetworkCollector collector = new NetworkCollector();
                _collectors.Add(collector);
                collector.Changed += OnChanging;
            }
            return _collectors[index];
        }

        /// <summary>
        /// A non-null exception stores its Message under the field, raises ErrorStateChanged and is
        /// returned for the caller to throw; null clears the field and returns null.
        /// </summary>
        private Exception SetError(string field, WarningException errorObject)
        {
            if (errorObject != null)
            {
                errorContainer[field] = errorObject.Message;
                OnErrorStateChanged(EventArgs.Empty);
                return errorObject;
            }

            // Clearing raises ErrorStateChanged only when an error was stored, so repeated valid
            // assignments raise nothing.
            if (errorContainer.Contains(field))
            {
                errorContainer.Remove(field);
                OnErrorStateChanged(EventArgs.Empty);
            }
            return null;
        }

        /// <summary>
        /// A non-empty text stores the error and returns a new WarningException carrying it; null
        /// or empty clears the field. Callers pass (string)null to pick this overload, since a bare
        /// null would match both.
        /// </summary>
        private Exception SetError(string field, string errorText)
        {
            if (!string.IsNullOrEmpty(errorText))
            {
                errorContainer[field] = errorText;
                OnErrorStateChanged(EventArgs.Empty);

                return new WarningException(errorText);
            }

            if (errorContainer.Contains(field))
            {
                errorContainer.Remove(field);
                OnErrorStateChanged(EventArgs.Empty);
            }

            return null;
        }
        #endregion 
        #region Fields
        private IConfigurator _configurator;
        private string _hostname;
        private string _name;
        private string _ipAddress;
        private ushort? _port; // port number for the given device.
        private ISnmpCredentials _credentials;
        private bool _modified;
        private NetworkInterfaceCollection _nics;
        private IList<NetworkCollector> _collectors;
        /// <summary>
        /// Keys are field names and values are error message texts; 4 is only the starting
        /// capacity.
        /// </summary>
        private IDictionary errorContainer = new Hashtable(4);
        /// <summary>
        /// Starts as a fresh IOSVersion rather than null.
        /// </summary>
        private IOSVersion _version = new IOSVersion();
        #endregion
    }
}
