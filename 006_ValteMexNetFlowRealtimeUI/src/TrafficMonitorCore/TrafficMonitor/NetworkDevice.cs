/*
 * Models a network device with a name, an IP address, vendor info, SNMP credentials and its
 * interfaces. The interface collection is created with this device as its owner, so each interface
 * added to it gets its Device set to this object. In XML, the name and the address are attributes
 * and the interfaces are written as Interface elements through InterfaceList; vendor info and
 * credentials are not serialized. Disposing the device disposes its VendorInfo.
 */
using System.Collections;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Windows.Forms;

using ValteMex.Common;
using TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    [DebuggerDisplay("Name = {Name}, IP = {IPAddress}")]
    public class NetworkDevice : DisposableBase
    {
        #region Instance Variables

        private string _name;
        private string _ipAddress;
        private VendorInfo _venderInfo;
        private NetworkInterfaceInfoCollection _nics;
        private ISNMPCredentials _credentials;

        #endregion // Instance Variables

        #region Instance Properties

        [XmlIgnore]
        public NetworkInterfaceInfoCollection Interfaces
        {
            get { return _nics; }
        }

        /// <summary>
        /// This returns the same object as Interfaces. XmlSerializer fills a get-only list by
        /// calling Add on it, which goes through InsertItem and links each loaded interface back to
        /// this device.
        /// </summary>
        [XmlArray("Interfaces")]
        [XmlArrayItem("Interface", typeof(NetworkInterfaceInfo))]
        public IList InterfaceList
        {
            get { return _nics; }
        }


        [XmlIgnore]
        public VendorInfo VendorInfo
        {
            get { return _venderInfo; }
        }

        [XmlAttribute("IPAddress")]
        public string IPAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                _ipAddress = value;
            }
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

		[XmlIgnore]
		public ISNMPCredentials Credentials
		{
			get
			{
				return _credentials;
			}
			set
			{
				_credentials = value;
			}
		}
        #endregion // Instance Properties


        public NetworkDevice()
        {
            _name = string.Empty;
            _ipAddress = string.Empty;
            // A fresh VendorInfo has an empty type and no icon.
            _venderInfo = new VendorInfo();
            _nics = new NetworkInterfaceInfoCollection(this);
        }

        public NetworkDevice(string name, string ipAddress)
        {
            _name = name;
            _ipAddress = ipAddress;
            _venderInfo = new VendorInfo();
            _nics = new NetworkInterfaceInfoCollection(this);
        }

        public NetworkDevice(string name, string ipAddress, VendorInfo venderInfo)
            : this(name, ipAddress)
        {
            // Replaces the default VendorInfo made by the chained constructor; a null argument
            // (no discovery database) keeps the default, so the grid can read its icon.
            _venderInfo = venderInfo ?? _venderInfo;
        }

        /// <summary>
        /// Only VendorInfo is released; the interfaces and the credentials are left alone. Nulling
        /// the field makes a second dispose skip it, but VendorInfo then returns null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _venderInfo != null)
            {
                _venderInfo.Dispose();
                _venderInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
