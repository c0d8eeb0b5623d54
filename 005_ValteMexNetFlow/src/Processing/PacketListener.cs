using System;
using System.Net;
using System.Data.Common;
using System.Net.Sockets;
using System.Threading;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{

    /// <summary>
    /// Listen for UDP packets on a port
    /// </summary>
    internal class PacketListener
    {
        /// <summary>
        /// Each listener has its own parser list, so a restarted listener starts with none.
        /// </summary>
        private static readonly Log log = new Log();
        private IPAddress ipAddress;
        private ushort port;
        private List<INetFlowPacketParser> _packetParsers = new List<INetFlowPacketParser>();

        public event EventHandler<PacketReceivedEventArgs> PacketReceived;
        /// <summary>
        /// A critical error happened in the packet listener. The packety listener will no longer receive packets
        /// </summary>
        public event EventHandler<ReceiverExceptionEventArgs> CriticalError;

        public ManualResetEvent shutdownEvent = new ManualResetEvent(false);

        public ushort Port
        {
            get { return port; }
        }

        public PacketListener(IPAddress ipAddress, ushort port)
        {
            if (ipAddress == null)
                throw new ArgumentNullException("ipAddress");
            this.ipAddress = ipAddress;
            this.port = port;
        }

        public PacketListener(ushort port)
            : this(IPAddress.Any, port)
        {
        }

        public void Shutdown()
        {
            this.shutdownEvent.Set();
        }

        public void ListenForPackets()
        {
            Socket listenSocket = null;
            try
            {
                // There can be at most two receives pending at once. Each BeginReceiveFrom takes a
                // slot, and OnDataReceived gives it back.
                Semaphore socketPool = new Semaphore(2, 2);
                // The order matters: index 0 is the pool slot and index 1 is shutdown, which the
                // check against 1 below depends on.
                WaitHandle[] stopListenHandles = { socketPool, shutdownEvent };

                IPEndPoint listenerEndpoint = new IPEndPoint(ipAddress, port);

                // Create the listener socket
                try
                {
                    // Only IPv4 is supported, so an IPv6 listen address fails at Bind.
                    listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    listenSocket.Bind(listenerEndpoint);
                }
                catch (SocketException e)
                {
                    if (listenSocket != null)
                        listenSocket.Close();
                    string detailedInfo = string.Format(Core.Resources.Messages.UnableToListenToPort, port, e.Message);
                    RaiseCriticalError(this, new ReceiverExceptionEventArgs(detailedInfo));
                    // Bind failed, so the listener stops here. The failure is reported only
                    // through CriticalError.
                    return;
                }

                while (true)
                {
                    // Wait for the shutdown event or room in the pool, whichever comes first
                    int handleFlag = WaitHandle.WaitAny(stopListenHandles);
                    // WaitAny takes a pool slot when it returns 0. That slot is released in
                    // OnDataReceived.
                    if (handleFlag == 1) // The shutdown event was signaled
                        break;

                    // Setup asychronous listen
                    IPEndPoint sender = new IPEndPoint(System.Net.IPAddress.Any, 0);
                    EndPoint tempRemoteEP = (EndPoint)sender;

                    // Create the buffer
                    byte[] buffer = new byte[4096];

                    // Create the state object
                    SocketState socketState = new SocketState(listenSocket, socketPool, buffer);

                    // Listen for packets from any source on the specified port, we assume the exporters respect
                    // the port they send the packet to
                    listenSocket.BeginReceiveFrom(
                        buffer, 0, buffer.Length, SocketFlags.None, ref tempRemoteEP,
                        new AsyncCallback(OnDataReceived), socketState);
                }

            }
            catch (Exception e)
            {
                string detailedInfo = string.Format(Core.Resources.Messages.PacketListenerError, port);
                RaiseCriticalError(this, new ReceiverExceptionEventArgs(detailedInfo));
            }
            finally
            {
                // Closing the socket also ends any receives still pending. Errors from Close are
                // ignored so they can't hide an earlier error.
                try { if (listenSocket != null && listenSocket.IsBound) listenSocket.Close(); }
                catch { }
            }

        }

        private void RaiseCriticalError(object source, ReceiverExceptionEventArgs e)
        {
            if(this.CriticalError != null)
                CriticalError(source, e);
        }

        /// <summary>
        /// Helper object to package a socket pick and buffer in together
        /// </summary>
        class SocketState
        {
            private Socket socket;
            private Semaphore socketPool;
            private byte[] buffer;

            public SocketState(Socket socket, Semaphore socketPool, byte[] buffer)
            {
                this.socket = socket;
                this.socketPool = socketPool;
                this.buffer = buffer;
            }

            public Socket Socket
            {
                get { return this.socket; }
            }

            public Semaphore SocketPool
            {
                get { return this.socketPool; }
            }

            public byte[] Buffer
            {
                get { return this.buffer; }
            }
        }

        /// <summary>
        /// Called when the socket receives data
        /// </summary>
        private void OnDataReceived(IAsyncResult asyncResult)
        {
           SocketState socketState = (SocketState)asyncResult.AsyncState;
           try
           {
               IPEndPoint sender = new IPEndPoint(System.Net.IPAddress.Any, 0);
               EndPoint tempRemoteEP = (EndPoint)sender;

               // After shutdown, received data is dropped without calling EndReceiveFrom. The
               // finally block still releases the slot.
               if (this.shutdownEvent.WaitOne(0, false))
               {
                   return;
               }

               // Get the data that was received
               int cbRead = socketState.Socket.EndReceiveFrom(asyncResult, ref tempRemoteEP);

                sender = (IPEndPoint)tempRemoteEP;
                
               if (log.IsDebugEnabled)
               {
                   log.DebugFormat("read {0} bytes - buffer length {1}", cbRead, socketState.Buffer.Length);
               }

               // Only a warning is logged here; the packet is still copied and parsed below.
               if (cbRead >= 1500)
               {
                   log.Warn("dropping packet greater than 1500 bytes");
               }

               // A copy of exactly the bytes received is made, so the parser never sees stale
               // bytes left in the buffer.
               byte[] data = new byte[cbRead];
               Array.Copy(socketState.Buffer, 0, data, 0, cbRead);

               NetFlowPacket packet;
               if (ParseData(data, sender, out packet) == true)
               {
                   RaisePacketReceived(packet);
               }
           }
           catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
           {
               log.Warn("Exception thrown receiving packet", e);
           }
           finally
           {   
               // Release the semaphore to make room for an additional call to BeginReceiveFrom
               socketState.SocketPool.Release();
           }
        }

        private void RaisePacketReceived(NetFlowPacket packet)
        {
            if(this.PacketReceived != null)
                PacketReceived(this, new PacketReceivedEventArgs(packet));
        }

        /// <summary>
        /// The first parser that accepts the data and parses it without an ArgumentException wins.
        /// If a parser throws ArgumentException, the next one is tried. Any other exception
        /// propagates to the caller.
        /// </summary>
        private bool ParseData(byte[] data, System.Net.IPEndPoint sender, out NetFlowPacket packet)
        {
            packet = null;

            // Loop through all of the packet parsers to find one that works
            for (int i = 0, count = _packetParsers.Count; i < count; i++)
            {
                INetFlowPacketParser parser = _packetParsers[i];
                if (parser.CanParse(data) == true)
                {
                    try
                    {
                        packet = parser.Parse(data);
                        // Parse can return null, in which case the next parser is tried.
                        if (packet == null)
                            continue;
                        packet.Sender = sender.Address;

                        return true;
                    }
                    catch (ArgumentException argEx)
                    {
                        PacketListener.log.Warn("Exception thrown parsing packet", argEx);

                        continue;
                    }
                }
            }

            return false;
        }

        public void RegisterParser(INetFlowPacketParser parser)
        {
            _packetParsers.Add(parser);
        }

        public void UnregisterParser(INetFlowPacketParser parser)
        {
            _packetParsers.Remove(parser);
        }
    }
}
