using System;

namespace NetFlowConfigurator.Data
{
    /// <summary>
    /// One NetFlow collector (address and UDP port) set on the device. The state read from the
    /// device is kept as Original, so edits can be compared against it.
    /// </summary>
    public class NetworkCollector
    {
        #region Constructors
        /// <summary>
        /// An empty collector: no address, port 0, and no OID, as it is not on the device.
        /// </summary>
        public NetworkCollector()
            : this(0, String.Empty, String.Empty)
        { }

        /// <summary>
        /// oid is the collector's entry on the device, ending in ".a.b.c.d.port".
        /// </summary>
        public NetworkCollector(int port, string address, string oid)
        {
            _port = port;
            _ipAddress = address ?? String.Empty;
            _oid = oid ?? String.Empty;
            _original = (NetworkCollector)MemberwiseClone();
        }
        #endregion

        #region Events
        public event EventHandler Changed;
        #endregion

        #region Properties
        /// <summary>
        /// Host name or IP address of the collector.
        /// </summary>
        public string IPAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value ?? String.Empty;
                OnChanged(EventArgs.Empty);
            }
        }

        public int Port
        {
            get { return _port; }
            set
            {
                _port = value;
                OnChanged(EventArgs.Empty);
            }
        }

        public string OID
        {
            get { return _oid; }
        }

        /// <summary>
        /// The collector as it was read from the device.
        /// </summary>
        public NetworkCollector Original
        {
            get { return _original; }
        }

        /// <summary>
        /// True when address or port differ from the state read from the device.
        /// </summary>
        public bool Modified
        {
            get { return _ipAddress != _original._ipAddress || _port != _original._port; }
        }
        #endregion

        #region Methods
        public static bool IsNullOrEmpty(NetworkCollector collector)
        {
            return collector == null || String.IsNullOrEmpty(collector.IPAddress);
        }

        public override string ToString()
        {
            return String.Format("{0}:{1}", _ipAddress, _port);
        }

        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
        #endregion

        #region Fields
        private readonly NetworkCollector _original;
        private readonly string _oid;
        private string _ipAddress;
        private int _port;
        #endregion
    }
}
