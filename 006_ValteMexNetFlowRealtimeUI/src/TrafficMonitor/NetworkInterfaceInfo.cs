/*
 * Holds one interface of a network device: its SNMP index, its name, current in and out traffic
 * values, and NetFlow state with an icon. XML serialization writes only the name and the SNMP
 * index as attributes. The device link is internal and ignored, and the device-derived properties
 * are get-only, so after loading, the owner is set again by NetworkInterfaceInfoCollection when
 * the item is inserted into a device's collection. The traffic values and the NetFlow state are
 * runtime-only and are lost between save and load.
 */
using System.Xml.Serialization;
using System.Diagnostics;

using System.Drawing;

using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace TrafficMonitor
{
    [DebuggerDisplay("SNMPIndex = {SnmpIndex}, Device = {Device}")]
    public class NetworkInterfaceInfo
    {
        #region Instance Members

        int mSnmpIndex;
        string mInterfaceName;
        long mInTraffic;
        long mOutTraffic;
        bool mSendingNetFlow;
        Image mSendingNetFlowImage;
        NetworkDevice mDevice;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for XML deserialization; it leaves the device null and the
        /// name empty.
        /// </summary>
        public NetworkInterfaceInfo()
        {
            mInterfaceName = string.Empty;
        }

        /// <summary>
        /// Unlike the default constructor, this one stores the name as given, so it can be null.
        /// </summary>
        public NetworkInterfaceInfo(NetworkDevice device, int snmpIndex, string interfaceName)
        {
            mDevice = device;
            mSnmpIndex = snmpIndex;
            mInterfaceName = interfaceName;
        }

        #endregion

        #region Instance Properties

        [XmlIgnore()]
        internal NetworkDevice Device
        {
            get { return mDevice; }
            set { mDevice = value; }
        }

        /// <summary>
        /// Without a device this gives an empty string; a device with an empty name falls back to
        /// its IP address.
        /// </summary>
        public string DeviceName
        {
            get
            {
                if (mDevice == null)
                {
                    return string.Empty;
                }

                if (string.IsNullOrEmpty(mDevice.Name))
                {
                    return mDevice.IPAddress;
                }
                return mDevice.Name;
            }
        }

        public string DeviceIPAddress
        {
            get
            {
                if (mDevice == null)
                {
                    return string.Empty;
                }
                return mDevice.IPAddress;
            }
        }

        [XmlAttribute("Name")]
        public string InterfaceName
        {
            get
            {
                return mInterfaceName;
            }
            set
            {
                mInterfaceName = value;
            }
        }

        /// <summary>
        /// This property and the three that follow are XmlIgnore'd, so their values are never
        /// saved.
        /// </summary>
        [XmlIgnore()]
        public long InTraffic
        {
            get
            {
                return mInTraffic;
            }
            set
            {
                mInTraffic = value;
            }
        }

        [XmlIgnore()]
        public long OutTraffic
        {
            get
            {
                return mOutTraffic;
            }
            set
            {
                mOutTraffic = value;
            }
        }

        [XmlIgnore()]
        public bool SendingNetFlow
        {
            get
            {
                return mSendingNetFlow;
            }
            set
            {
                mSendingNetFlow = value;
            }
        }

        [XmlIgnore()]
        public Image SendingNetFlowImage
        {
            get
            {
                return mSendingNetFlowImage;
            }
            set
            {
                mSendingNetFlowImage = value;
            }
        }

        /// <summary>
        /// This is the key in NetworkInterfaceInfoCollection, so changing it while the item is in a
        /// collection leaves it filed under the old index.
        /// </summary>
        [XmlAttribute("SNMPIndex")]
        public int SnmpIndex
        {
            get
            {
                return mSnmpIndex;
            }
            set
            {
                mSnmpIndex = value;
            }
        }
        #endregion
    }
}
