/*
 * User-scoped settings for the configuration form: the last opened folder, the last capture file
 * and the list of network devices. Each value is stored under a key equal to its property name,
 * and each getter substitutes a default when nothing is stored.
 */
using System.Collections.Generic;
using System.Configuration;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal sealed class ConfigurationFormSettings : FormSettings
    {
        private const string LastOpenLocationSetting = "LastOpenLocation";
        private const string LastCaptureFileSetting = "LastCaptureFile";
        private const string DeviceListSetting = "DeviceList";

        [UserScopedSetting]
        public string LastOpenLocation
        {
            get
            {
                // The default directory is returned but not stored, so it is worked out again on
                // every read until a value is assigned.
                return this[LastOpenLocationSetting] == null ? DirectoryHelper.CaptureDocumentsDirectory : (string)this[LastOpenLocationSetting];
            }
            set
            {
                this[LastOpenLocationSetting] = value;
            }
        }

        [UserScopedSetting]
        public string LastCaptureFile
        {
            get
            {
                return this[LastCaptureFileSetting] == null ? FileHelper.DefaultCaptureFilePath : (string) this[LastCaptureFileSetting];
            }
            set
            {
                this[LastCaptureFileSetting] = value;
            }
        }

        [UserScopedSetting]
        public List<NetworkDevice> DeviceList
        {
            get
            {
                // Unlike the string settings, the new empty list is stored before it is returned.
                // Devices that a caller adds to the returned list therefore remain in the
                // settings.
                if (this[DeviceListSetting] == null)
                {
                    List<NetworkDevice> deviceList = new List<NetworkDevice>();
                    this[DeviceListSetting] = deviceList;                    
                    return deviceList;
                }

                return (List<NetworkDevice>)this[DeviceListSetting];                
            }
            set
            {
                this[DeviceListSetting] = value;
            }
        }
    }
}
