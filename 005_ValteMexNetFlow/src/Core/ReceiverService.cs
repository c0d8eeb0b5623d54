using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using ValteMex.Common.Collections;
using ValteMex.Logging;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// ReceiverService is a singleton class that opens a port and listens for
    /// netFlow to be sent to that port. It detects new collectors and adds them
    /// to the collectors collection. It informs plugins of what comes in on the wire.
    /// </summary>
    public class ReceiverService : IReceiverService
    {
        /// <summary>
        /// Shared by all instances because it is static.
        /// </summary>
        private static readonly Log _log = new Log();
        private PacketListener _packetListener;
        /// <summary>
        /// Keyed by the packet's sender address, so each device gets exactly one collector.
        /// Compound operations lock SyncObject.
        /// </summary>
        private SynchronizedDictionary<IPAddress, NetFlowCollector> _collectors;
        private Thread _packetListnerThread;
        public event EventHandler<NetFlowCollectorEventArgs> CollectorDetected;
        public event EventHandler<ReceiverExceptionEventArgs> CriticalError;
        public event EventHandler Started;
        public event EventHandler Stopped;
        private List<INetFlowPacketProcessor> _processors = new List<INetFlowPacketProcessor>();

        /// <summary>
        /// Changing this field directly skips the listener restart that the Port setter performs.
        /// </summary>
        private ushort _port = GlobalConstants.DEFAULT_NETFLOW_PORT;

        public ReceiverService()
        {
            _collectors = new SynchronizedDictionary<IPAddress, NetFlowCollector>(new Dictionary<IPAddress, NetFlowCollector>());
        }

        /// <summary>
        /// True if the packet listener is listening, false otherwise.
        /// </summary>
        public bool Running { get { return _packetListener != null; } }

        /// <summary>
        /// This is the port the packet listener should listen on to receive
        /// netFlow.
        /// </summary>
        public ushort Port
        {
            get { return _port; }
            // Assigning the current value does nothing. Any other value restarts the listener
            // only when it is running; otherwise the new port is used by the next Start.
            set {if (_port != value)
                    {
                        _port = value;
                        if (Running)
                            RestartPacketListener();
                    }
            }
        }

        /// <summary>
        /// This method starts listening for netFlow and other processing.
        /// </summary>
        public void Start()
        {
            // The listener is started before Started is raised, so handlers see Running as true.
            StartPacketListner();
            _log.Info("Started receiver service");
            if (Started != null)
                Started(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stop listening for netFlow and do other cleanup as required.
        /// </summary>
        public void Stop()
        {
            // This blocks until the listener thread has exited, so Stopped is raised only after
            // packet delivery has ended.
            StopPacketListener();
            _log.Info("Stopped receiver service");
            if (Stopped != null)
                Stopped(this, EventArgs.Empty);
        }


        /// <summary>
        /// This method gets a list of the collectors whose netFlow we are receiving.
        /// </summary>
        /// <returns>A collection of netflow collectors</returns>
        public IDictionary<IPAddress, NetFlowCollector> GetCollectors()
        {
            IDictionary<IPAddress, NetFlowCollector> map;

            // The copy is taken under the lock so that concurrent adds from the listener thread
            // cannot break the enumeration. Callers get a snapshot that later changes do not
            // touch, but the collector objects themselves are shared.
            lock (_collectors.SyncObject)
            {
                map = new Dictionary<IPAddress, NetFlowCollector>(_collectors);
            }

            return map;
        }

        /// <summary>
        /// Processors are called in the order they were added. Adding the same instance twice makes
        /// it process every packet twice.
        /// </summary>
        public void AddPacketProcessor(INetFlowPacketProcessor processor)
        {
            lock (_processors)
            {
                _processors.Add(processor);
            }
        }

        public void RemovePacketProcessor(INetFlowPacketProcessor processor)
        {
            lock (_processors)
            {
                _processors.Remove(processor);
            }
        }

        /// <summary>
        /// Stop must finish, including the thread join, before Start runs. Otherwise two listeners
        /// would try to bind the port.
        /// </summary>
        private void RestartPacketListener()
        {
            StopPacketListener();
            StartPacketListner();
        }

        private void StartPacketListner()
        {
            // Guards against starting twice. A second Start while running does nothing.
            if (_packetListener == null)
            {
                _packetListener = new PacketListener(_port);
                _packetListener.CriticalError += new EventHandler<ReceiverExceptionEventArgs>(PacketListener_CriticalError);
                // Both version parsers are registered on every new listener, so a port change
                // keeps support for both formats.
                _packetListener.RegisterParser(new NetFlowParserV1());
                _packetListener.RegisterParser(new NetFlowParserV5());
                _packetListener.PacketReceived += PacketReceived;
                // Listening blocks, so it runs on its own thread to keep Start from blocking the
                // caller.
                _packetListnerThread = new Thread(_packetListener.ListenForPackets);
                _packetListnerThread.Name = "Packet Listener";
                _packetListnerThread.Start();
            }
        }

        private void PacketListener_CriticalError(object sender, ReceiverExceptionEventArgs e)
        {
            // The event is re-raised with this service as sender, and only the message is kept
            // from the original args.
            if(CriticalError != null)
                CriticalError(this, new ReceiverExceptionEventArgs(e.Message));
        }

        private void StopPacketListener()
        {
            // Running is only a null check on _packetListener, so the inner check repeats it.
            if (Running)
            {
                if (_packetListener != null)
                {
                    // Handlers are detached before Shutdown so a late packet is not forwarded
                    // during teardown.
                    _packetListener.PacketReceived -= PacketReceived;
                    _packetListener.CriticalError -= PacketListener_CriticalError;
                    _packetListener.Shutdown();
                    // This is cleared before the join, so Running is already false while the
                    // thread finishes.
                    _packetListener = null;
                }
                if (_packetListnerThread != null)
                {
                    _packetListnerThread.Join();
                }
            }
        }

        private void PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            NetFlowPacket packet = e.Packet;
            // The sender is assumed to be a PacketListener. Any other sender throws on the Port
            // access.
            PacketListener listener = sender as PacketListener;
            ushort recv_port = listener.Port;

            // Collectors are updated before processors run, so a processor sees the sender's
            // collector already registered.
            UpdateCollectors(packet, recv_port);

            ProcessPacket(packet);
        }

        private void ProcessPacket(NetFlowPacket packet)
        {
            int count;
            //Iterate over the list, skip disabled processors
            lock (_processors)
            {
                // Processors run synchronously on the listener thread while the lock is held. Add
                // and Remove block until the packet finishes, and a slow processor delays
                // reception.
                count = _processors.Count;
                for (int index = 0; index < count; ++index)
                {
                    INetFlowPacketProcessor processor = _processors[index];
                    if (processor.Enabled)
                    {
                        processor.ProcessPacket(packet);
                    }
                }
            }
        }

        private void UpdateCollectors(NetFlowPacket packet, ushort port)
        {
            NetFlowCollector collector;

            bool newCollector = false;
            lock (_collectors.SyncObject)
            {
                // The lookup and the add share one lock, so two packets from a new sender create
                // only one collector.
                if (!_collectors.TryGetValue(packet.Sender, out collector))
                {
                    collector = new NetFlowCollector(packet.Sender, this);
                    _collectors.Add(collector.Address, collector);
                    _log.InfoFormat("Detected new collector {0}", packet.Sender);
                    newCollector = true;
                }
            }
            // These updates run outside the lock. Concurrent packets from one sender may update
            // the same collector at the same time.
            collector.LastDateSeen = DateTime.Now;
            collector.UpdateInterfaces(packet);

            // The event is raised after the lock is released, so handlers can call GetCollectors
            // without deadlocking.
            if (newCollector)
                RaiseCollectorDetected(collector);
        }

        private void RaiseCollectorDetected(NetFlowCollector collector)
        {
            if (CollectorDetected != null)
                CollectorDetected(this, new NetFlowCollectorEventArgs(collector));
        }
    }
}
