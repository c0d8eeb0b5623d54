using System;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Stores the packets of one interface of one collector into a capture store. The receiver
    /// hands every packet of every sender to every processor, so the packets of other collectors,
    /// and those without a record of this interface, are left out. While it is enabled, the
    /// addresses of the stored flows are resolved to host, domain and country (FlowCorrelation).
    /// </summary>
    internal class PacketStorageProcessor : INetFlowPacketProcessor
    {
        private readonly INetFlowDataStore _dataStore;
        private readonly NetworkInterface _networkInterface;
        private readonly NameResolutionService _nameResolution;
        private readonly NameResolverCache _nameResolverCache;
        private volatile bool _enabled;

        /// <summary>
        /// The store keeps only the flows of managed nodes and interfaces, so the collector and
        /// the captured interface are registered in it as managed.
        /// </summary>
        public PacketStorageProcessor(INetFlowDataStore dataStore, NetworkInterface networkInterface)
        {
            if (dataStore == null)
                throw new ArgumentNullException("dataStore");
            if (networkInterface == null)
                throw new ArgumentNullException("networkInterface");

            _dataStore = dataStore;
            _networkInterface = networkInterface;
            RegisterManagedInterface();

            AccessNetFlowDataStore store = dataStore as AccessNetFlowDataStore;
            if (store != null)
            {
                _nameResolution = new NameResolutionService(store.AddressToResolve, store.FlowCorrelation, new IPAddressGroupCollectionStub());
                _nameResolverCache = (NameResolverCache)_nameResolution.NameResolverCache;
            }
        }

        public INetFlowDataStore DataStore
        {
            get { return _dataStore; }
        }

        public int IntefaceIndex
        {
            get { return _networkInterface.SNMPIndex; }
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public void Enable()
        {
            _enabled = true;
            if (_nameResolution != null)
                _nameResolution.Start();
        }

        public void Disable()
        {
            _enabled = false;
            if (_nameResolution != null)
            {
                // The last addresses get their rows now, not at the next minute's refresh.
                _nameResolverCache.Refresh();
                _nameResolution.Stop();
            }
        }

        public void ProcessPacket(NetFlowPacket packet)
        {
            if (!_enabled || !packet.Sender.Equals(_networkInterface.Collector.Address))
                return;

            bool stored = false;
            foreach (FlowRecord record in packet.Records)
            {
                if (record.InboundInterfaceIndex != IntefaceIndex && record.OutboundInterfaceIndex != IntefaceIndex)
                    continue;
                if (!stored)
                    _dataStore.InsertPacket(packet);
                stored = true;
                if (_nameResolverCache != null)
                {
                    _nameResolverCache.Add(PacketHelper.GetAddressForDb(record.Source));
                    _nameResolverCache.Add(PacketHelper.GetAddressForDb(record.Destination));
                }
            }
        }

        private void RegisterManagedInterface()
        {
            string address = _networkInterface.Collector.Address.ToString();
            Node node;
            if (!_dataStore.NodesDAL.TryFindNode(address, out node))
            {
                _dataStore.NodesDAL.InsertNode(address, _networkInterface.Collector.Name, false);
                _dataStore.NodesDAL.TryFindNode(address, out node);
            }

            NodeInterfaceID nodeInterface;
            if (!_dataStore.InterfacesDAL.TryFindNodeInterface(node.Id, IntefaceIndex, out nodeInterface))
                _dataStore.InterfacesDAL.InsertNodeInterface(node.Id, IntefaceIndex, _networkInterface.Name);
        }
    }
}
