using System;
using System.Collections.Generic;
using TrafficMonitor;
using ValteMex.NetFlowRealtime.UI.Properties;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// The devices the user monitors, each with the SNMP version and the name of the credential
    /// set that works for it, kept in the DeviceCredentialInfo user setting. A device is known by
    /// the host name or address it was added with (case-insensitive); adding it again replaces
    /// its entry. Called from the UI thread and from the lookup thread.
    /// </summary>
    class DeviceStorage
    {
        private readonly List<DeviceCredentialInfo> _devices = new List<DeviceCredentialInfo>();

        public void Load()
        {
            lock (_devices)
            {
                _devices.Clear();
                if (Settings.Default.DeviceCredentialInfo != null)
                {
                    _devices.AddRange(Settings.Default.DeviceCredentialInfo);
                }
            }
        }

        public void Save()
        {
            lock (_devices)
            {
                Settings.Default.DeviceCredentialInfo = new List<DeviceCredentialInfo>(_devices);
            }
            Settings.Default.Save();
        }

        public bool ContainsDevice(string host)
        {
            lock (_devices)
            {
                return IndexOf(host) >= 0;
            }
        }

        public void AddDevice(string host, SNMPVersion version, string credentialSet)
        {
            var info = new DeviceCredentialInfo { Host = host, SNMPVersion = version, CredentialSet = credentialSet };
            lock (_devices)
            {
                int index = IndexOf(host);
                if (index >= 0)
                {
                    _devices[index] = info;
                }
                else
                {
                    _devices.Add(info);
                }
            }
        }

        public void RemoveDevice(string host)
        {
            lock (_devices)
            {
                int index = IndexOf(host);
                if (index >= 0)
                {
                    _devices.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// False, with a default info, when the device is not stored.
        /// </summary>
        public bool GetDeviceData(string host, out DeviceCredentialInfo info)
        {
            lock (_devices)
            {
                int index = IndexOf(host);
                info = index >= 0 ? _devices[index] : new DeviceCredentialInfo();
                return index >= 0;
            }
        }

        private int IndexOf(string host)
        {
            return _devices.FindIndex(d => string.Equals(d.Host, host, StringComparison.OrdinalIgnoreCase));
        }
    }
}
