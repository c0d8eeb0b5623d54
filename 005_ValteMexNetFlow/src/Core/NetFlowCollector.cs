using System;
using System.Net;
using ValteMex.Logging;
using System.Collections.Generic;

using ValteMex.Common.Collections;


namespace ValteMex.NetFlow.Core
{
    /// <summary>A Netflow Collector.</summary>
    [System.Diagnostics.DebuggerDisplay("IP = {Address}, Port = {Port}")]
    public class NetFlowCollector
    {
        /// <summary>
        /// One logger is shared by every collector instance.
        /// </summary>
        private static readonly Log _log = new Log();

        private IPAddress _ipAddress = System.Net.IPAddress.None;
        private ushort _port;
        private DateTime _lastSeen;
        private List<PacketStorageProcessor> _processors = new List<PacketStorageProcessor>();
        /// <summary>
        /// Keyed by the interface index a device reports in its flow records; entries are only
        /// added, never removed, so an interface stays known once seen.
        /// </summary>
        private SynchronizedDictionary<int, NetworkInterface> _networkInterfaces;

        private IReceiverService _receiverService;

        private string _name = string.Empty;

        #region Public Events

        /// <summary>
        /// Event raised when a capture is started on the collector.
        /// </summary>
        public event EventHandler<CollectorCaptureEventArgs> CaptureStarted;
        /// <summary>
        /// Event raised when a capture is stopped.
        /// </summary>
        public event EventHandler<CollectorCaptureEventArgs> CaptureStopped;

        #endregion

        #region Constructors / Destructors

        /// <summary>
        /// Both arguments are required; the port is copied from the receiver service once, so a
        /// later change of the service port is not reflected here.
        /// </summary>
        internal NetFlowCollector(IPAddress ipAddress, IReceiverService receiverService)
        {
            if (ipAddress == null)
                throw new ArgumentNullException("ipAddress");
            if (receiverService == null)
                throw new ArgumentNullException("receiverService");

            _networkInterfaces = new SynchronizedDictionary<int, NetworkInterface>(new Dictionary<int, NetworkInterface>());
            _ipAddress = ipAddress;
            _port = receiverService.Port;
            _receiverService = receiverService;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the ip address.
        /// </summary>
        /// <value>The ip address.</value>
        public IPAddress Address
        {
            get { return _ipAddress; }
        }

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>The port.</value>
        public UInt16 Port
        {
            get { return _port; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="NetFlowCollector"/> is capturing data.
        /// </summary>
        /// <value><c>true</c> if capturing; otherwise, <c>false</c>.</value>
        public bool Capturing
        {
            get
            {
                lock (_processors)
                {
                    // A collector counts as capturing while any processor is registered, for any
                    // data store or interface.
                    return _processors.Count > 0;
                }
            }
        }

        /// <summary>
        /// Gets the date / time the collector was last seen
        /// </summary>
        /// <value>The last date seen.</value>
        public DateTime LastDateSeen
        {
            get { return _lastSeen; }
            internal set { _lastSeen = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the interfaces.
        /// </summary>
        /// <returns></returns>
        public IList<NetworkInterface> GetInterfaces()
        {
            IList<NetworkInterface> interfaces;

            // The snapshot is taken under the dictionary lock so callers can enumerate it while
            // packets keep adding interfaces.
            lock (_networkInterfaces.SyncObject)
            {
                interfaces = new List<NetworkInterface>(_networkInterfaces.Values);
            }

            return interfaces;
        }

        /// <summary>
        /// Gets the interface.
        /// </summary>
        /// <param name="snmpIndex">The index.</param>
        /// <returns></returns>
        public NetworkInterface GetInterface(int snmpIndex)
        {
            // The index must already be known; call HasInterface first when unsure.
            return _networkInterfaces[snmpIndex];
        }

        /// <summary>
        /// Checks if we have seen the given interface on this collector
        /// </summary>
        /// <param name="snmpIndex">the snmp index</param>
        /// <returns>true if we have seen this interface</returns>
        public bool HasInterface(int snmpIndex)
        {
            return _networkInterfaces.ContainsKey(snmpIndex);
        }

        /// <summary>
        /// Starts the capture.
        /// </summary>
        /// <param name="dataStore">the data store</param>
        /// <param name="interfaceIndex">the interface index.</param>
        public void StartCapture(INetFlowDataStore dataStore, int interfaceIndex)
        {
            // Only interfaces already reported in a received packet can be captured.
            if (!_networkInterfaces.ContainsKey(interfaceIndex))
                throw new ArgumentException("Interface index not found", "interfaceIndex");

            StartCapture(dataStore, _networkInterfaces[interfaceIndex]);
        }

        /// <summary>
        /// Start capturing netflow records for the given interface
        /// </summary>
        /// <param name="networkInterface">The interface to start recording on</param>
        /// <param name="dataStore">the INetFlowdDataStore to save the data to</param>
        public void StartCapture(INetFlowDataStore dataStore, NetworkInterface networkInterface)
        {
            if (dataStore == null)
                throw new ArgumentNullException("dataStore");

            // Interfaces of other collectors are rejected so a processor is never bound to a
            // device it does not receive from.
            if (!ReferenceEquals(networkInterface.Collector, this))
                throw new ArgumentException("NetworkInterface is not owned by this collector", "networkInterface");

            // The duplicate check and the later registration take the lock separately, so two
            // concurrent starts for the same store and interface can both pass this check.
            if (CheckIfCapturing(dataStore, networkInterface.SNMPIndex))
                throw new InvalidOperationException("Capture already in progress");

            PacketStorageProcessor processor = new PacketStorageProcessor(dataStore, networkInterface);
            this.StartProcessor(processor);

            // The event is raised only after the processor is registered and enabled.
            RaiseCaptureStarted(dataStore, networkInterface);
        }

        private bool CheckIfCapturing(INetFlowDataStore dataStore, int interfaceIndex)
        {
            lock (_processors)
            {
                PacketStorageProcessor found = _processors.Find(delegate(PacketStorageProcessor processor) 
                {
                    // A capture is identified by the pair of data store and interface index; the
                    // same interface may be captured into several stores.
                    return processor.DataStore.Equals(dataStore) && processor.IntefaceIndex == interfaceIndex;
                });

                return found != null;
            }
        }

        /// <summary>
        /// Stops the capture.
        /// </summary>
        /// <param name="dataStore">the data store</param>
        public void StopCapture(INetFlowDataStore dataStore)
        {
            if (dataStore == null)
                throw new ArgumentNullException("dataStore");

            // Interfaces are gathered under the lock but the events are raised after it is
            // released, so handlers never run while the processor list is locked.
            List<NetworkInterface> nics = new List<NetworkInterface>();

            lock (_processors)
            {
                // Iterating a copy lets StopProcessor remove entries from the live list during the
                // loop.
                new List<PacketStorageProcessor>(_processors).ForEach(delegate(PacketStorageProcessor processor) 
                {
                    if (processor.DataStore.Equals(dataStore))
                    {
                        // Each interface is added once per matching processor, so one interface
                        // captured twice into a store raises two events.
                        nics.Add(_networkInterfaces[processor.IntefaceIndex]);
                        StopProcessor(processor);
                    }
                });
            }

            foreach (NetworkInterface nic in nics)
                RaiseCaptureEnded(dataStore, nic);

        }

        /// <summary>
        /// Stops the capture.
        /// </summary>
        /// <param name="dataStore">the data store</param>
        /// <param name="networkInterface">the interface on the collector the data is being stored for</param>
        public void StopCapture(INetFlowDataStore dataStore, NetworkInterface networkInterface)
        {
            if (dataStore == null)
                throw new ArgumentNullException("dataStore");

            lock (_processors)
            {
                // Only the processor for this data store and the given interface is stopped.
                new List<PacketStorageProcessor>(_processors).ForEach(delegate(PacketStorageProcessor processor)
                {
                    if (processor.DataStore.Equals(dataStore) && processor.IntefaceIndex == networkInterface.SNMPIndex)
                        StopProcessor(processor);
                });
            }

            // The event is raised for the given interface even when no matching processor was
            // running.
            RaiseCaptureEnded(dataStore, networkInterface);
        }

        /// <summary>
        /// Stops the capture.
        /// </summary>
        public void StopCapture()
        {
            // No CaptureStopped events are raised here.
            lock (_processors)
            {
                new List<PacketStorageProcessor>(_processors).ForEach(delegate(PacketStorageProcessor processor) 
                {
                    StopProcessor(processor);
                });

                // StopProcessor has already removed each entry, so this only guarantees the list
                // ends empty.
                _processors.Clear();
            }
        }

        private void StartProcessor(PacketStorageProcessor processor)
        {
            lock (_processors)
            {
                // The processor is registered before it is enabled, so Capturing reports true from
                // the start.
                _processors.Add(processor);
            }

            _receiverService.AddPacketProcessor(processor);
            processor.Enable();
        }

        private void StopProcessor(PacketStorageProcessor processor)
        {
            // The processor is disabled before it is detached from the receiver service, so it
            // stops storing data first.
            processor.Disable();

            lock (_processors)
            {
                _processors.Remove(processor);
            }
            _receiverService.RemovePacketProcessor(processor); 
            _log.DebugFormat("Stopped capturing data for Interface #{0} on collector {1}", processor.IntefaceIndex, _ipAddress);
        }

        #endregion

        /// <summary>
        /// Records every interface index seen in the packet and refreshes its last-seen time; only
        /// packets sent from this collector's address are accepted.
        /// </summary>
        internal void UpdateInterfaces(NetFlowPacket packet)
        {
            if (packet == null)
                throw new ArgumentNullException("packet");
            if (!packet.Sender.Equals(_ipAddress))
                throw new ArgumentException("Packet was not sent from collector", "packet");

            foreach (FlowRecord record in packet.Records)
            {
                // The lock spans both updates so the lookup and insert of one record are not
                // interleaved with readers or other packets.
                lock (_networkInterfaces.SyncObject)
                {
                    UpdateInterface(record.InboundInterfaceIndex);
                    UpdateInterface(record.OutboundInterfaceIndex);
                }
            }
        }

        /// <summary>
        /// Must be called with the dictionary lock held, because the lookup and the add are
        /// separate steps.
        /// </summary>
        private void UpdateInterface(UInt16 interfaceIndex)
        {
            NetworkInterface netInterface;

            if (!_networkInterfaces.TryGetValue(interfaceIndex, out netInterface))
            {
                netInterface = new NetworkInterface(this, interfaceIndex);
                _networkInterfaces.Add(interfaceIndex, netInterface);
                _log.InfoFormat("Added nic #{0} for collector {1}", interfaceIndex, _ipAddress);
            }

            netInterface.LastSeen = DateTime.Now;
        }

        private void RaiseCaptureStarted(INetFlowDataStore store, NetworkInterface nic)
        {
            _log.InfoFormat("Started capturing data for Interface #{0} on collector {1}", nic.SNMPIndex, _ipAddress);

            // Handlers subscribed later are not notified of captures that are already running.
            if (CaptureStarted != null)
                CaptureStarted(this, new CollectorCaptureEventArgs(this, store, nic));
        }

        private void RaiseCaptureEnded(INetFlowDataStore store, NetworkInterface nic)
        {
            if (CaptureStopped != null)
                CaptureStopped(this, new CollectorCaptureEventArgs(this, store, nic));
        }

        /// <summary>
        /// Gets the name of the collector
        /// </summary>
        /// <value>the name of the collector</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Netflow Collector at IP address {0} and port {1}", _ipAddress, _port);
        }
    }
}
