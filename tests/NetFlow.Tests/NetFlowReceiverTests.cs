/*
 * Tests the NetFlow receiver service end to end over loopback UDP. Each Rig starts a service on a
 * free port and attaches a processor that queues every packet it is handed. The Rig also queues
 * collector-detected and critical-error events in blocking collections, which the tests read with
 * timeouts. Datagram builds big-endian v1 and v5 export datagrams from the Flows table, and
 * AssertRecords checks the parsed header and every record against that table. Other tests cover
 * collector detection, the dropping of malformed datagrams while the service keeps running, the
 * port being released on Stop, and a busy port reported as a critical error.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Processing;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// The receive path of 005 as 006 drives it: a ReceiverService on a port, real v1/v5 datagrams
    /// sent over UDP to 127.0.0.1, packets handed to a packet processor, collectors detected.
    /// </summary>
    public class NetFlowReceiverTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Export time written into every header. The 500000000 ns below becomes the 500 ms that
        /// AssertRecords expects on top of these seconds.
        /// </summary>
        private const uint UnixSecs = 1700000000;
        private const uint UnixNsecs = 500000000;

        /// <summary>
        /// Reports itself enabled and queues every packet, so a test can block until the service
        /// hands one over.
        /// </summary>
        private sealed class Recorder : INetFlowPacketProcessor
        {
            public readonly BlockingCollection<NetFlowPacket> Packets = new BlockingCollection<NetFlowPacket>();
            public bool Enabled { get { return true; } }
            public void ProcessPacket(NetFlowPacket packet) { Packets.Add(packet); }
        }

        /// <summary>
        /// Holds a started service with the Recorder attached. Dispose stops the service and closes
        /// the sender socket.
        /// </summary>
        private sealed class Rig : IDisposable
        {
            public readonly ReceiverService Service = new ReceiverService();
            public readonly Recorder Recorder = new Recorder();
            public readonly BlockingCollection<NetFlowCollector> Collectors = new BlockingCollection<NetFlowCollector>();
            public readonly BlockingCollection<string> Errors = new BlockingCollection<string>();
            public readonly ushort Port = FreePort();
            private readonly UdpClient _sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

            public Rig()
            {
                // The handlers and the processor are attached before Start, so the first
                // datagram's events and packet are not missed.
                Service.CollectorDetected += (s, e) => Collectors.Add(e.Collector);
                Service.CriticalError += (s, e) => Errors.Add(e.Message);
                Service.AddPacketProcessor(Recorder);
                Service.Port = Port;
                Service.Start();

                // Start binds the port on the listener thread; a probe from another loopback
                // address shows when it listens, and is then forgotten.
                using (var probe = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
                {
                    NetFlowPacket packet = null;
                    // Up to 100 tries, each waiting 100 ms for a packet, which gives the listener
                    // about 10 s to come up.
                    for (int i = 0; i < 100 && packet == null; i++)
                    {
                        byte[] datagram = Datagram(5, Flows.Take(1).ToArray());
                        probe.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, Port));
                        Recorder.Packets.TryTake(out packet, 100);
                    }
                    Assert.NotNull(packet);
                    NetFlowCollector collector;
                    // The probe's address is a new sender, so it raises one CollectorDetected.
                    // Taking it here leaves the queue holding only the collectors caused by the
                    // test itself.
                    Assert.True(Collectors.TryTake(out collector, Wait));
                    // Drains packets from probes sent before the first one was received, and stops
                    // after 300 ms without any.
                    while (Recorder.Packets.TryTake(out packet, 300)) { }
                }
            }

            /// <summary>
            /// Fails the test when no packet is processed within 10 s; otherwise returns the next
            /// queued packet.
            /// </summary>
            public NetFlowPacket SendAndReceive(byte[] datagram)
            {
                Send(datagram);
                NetFlowPacket packet;
                Assert.True(Recorder.Packets.TryTake(out packet, Wait), "no packet processed");
                return packet;
            }

            public void Send(byte[] datagram)
            {
                _sender.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, Port));
            }

            public void Dispose()
            {
                Service.Stop();
                _sender.Close();
            }
        }

        /// <summary>
        /// Binds port 0 so the system picks a free UDP port, reads it, then closes the socket
        /// again.
        /// </summary>
        private static ushort FreePort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
                return (ushort)((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        private sealed class Flow
        {
            public string Src, Dst;
            public ushort In, Out, SrcPort, DstPort;
            public uint Packets, Bytes, First, Last;
            public byte Proto, Tos, Flags;
        }

        /// <summary>
        /// Three flows, over TCP, UDP and ICMP (protocols 6, 17 and 1). Their In and Out values use
        /// interfaces 1 to 3, and each field is a distinct value, so a swapped offset shows up as a
        /// mismatch.
        /// </summary>
        private static readonly Flow[] Flows =
        {
            new Flow { Src = "10.0.0.1", Dst = "192.168.1.20", In = 1, Out = 2, SrcPort = 1025, DstPort = 80, Packets = 10, Bytes = 4000, First = 1000, Last = 2000, Proto = 6, Tos = 0x10, Flags = 0x1b },
            new Flow { Src = "10.0.0.2", Dst = "8.8.8.8", In = 3, Out = 1, SrcPort = 5353, DstPort = 53, Packets = 2, Bytes = 150, First = 1500, Last = 1600, Proto = 17, Tos = 0, Flags = 0 },
            new Flow { Src = "172.16.5.9", Dst = "10.0.0.1", In = 2, Out = 3, SrcPort = 0, DstPort = 0, Packets = 7, Bytes = 588, First = 3000, Last = 9000, Proto = 1, Tos = 4, Flags = 0 },
        };

        /// <summary>
        /// Writes the most significant byte first, as NetFlow fields are in network byte order;
        /// BinaryWriter on its own writes little-endian.
        /// </summary>
        private static void BE(BinaryWriter w, ushort v) { w.Write(new[] { (byte)(v >> 8), (byte)v }); }
        private static void BE(BinaryWriter w, uint v) { w.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

        /// <summary>A NetFlow v1 or v5 export datagram; unused record bytes are filled with 0xEE.</summary>
        private static byte[] Datagram(int version, Flow[] flows, int countInHeader = -1)
        {
            // The header is 16 bytes for v1 (version, count, uptime, seconds, nanoseconds) and 24
            // for v5, and every record is 48 bytes. A countInHeader that is not negative replaces
            // the count written into the header.
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            BE(w, (ushort)version);
            BE(w, (ushort)(countInHeader < 0 ? flows.Length : countInHeader));
            // System uptime in the header; AssertRecords expects it back as 10000.
            BE(w, 10000u);
            BE(w, UnixSecs);
            BE(w, UnixNsecs);
            if (version == 5)
            {
                // Flow sequence 42, engine type 1 and engine id 2. The v5 test expects 0x4064 to
                // be read as sampling mode 1 (top two bits) and rate 100 (low 14 bits).
                BE(w, 42u); w.Write((byte)1); w.Write((byte)2); BE(w, (ushort)0x4064);
            }
            foreach (var f in flows)
            {
                w.Write(IPAddress.Parse(f.Src).GetAddressBytes());
                w.Write(IPAddress.Parse(f.Dst).GetAddressBytes());
                // Every record gets the same next hop, which AssertRecords checks.
                w.Write(new byte[] { 10, 0, 0, 254 });
                BE(w, f.In); BE(w, f.Out);
                BE(w, f.Packets); BE(w, f.Bytes); BE(w, f.First); BE(w, f.Last);
                BE(w, f.SrcPort); BE(w, f.DstPort);
                // The two versions place TCP flags, protocol and ToS at different offsets. The
                // filler bytes around them make a parser that reads the wrong offset get 0xEE
                // instead of the expected value.
                if (version == 5)
                    w.Write(new byte[] { 0xEE, f.Flags, f.Proto, f.Tos, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE });
                else
                    w.Write(new byte[] { 0xEE, 0xEE, f.Proto, f.Tos, f.Flags, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE });
            }
            return ms.ToArray();
        }

        private static void AssertRecords(NetFlowPacket packet)
        {
            Assert.Equal(IPAddress.Loopback, packet.Sender);
            // 1700000000 seconds after 1970, plus the 500 ms from the nanosecond field.
            Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(UnixSecs).AddMilliseconds(500), packet.TimeStamp);
            Assert.Equal(10000ul, packet.SysUpTime);
            Assert.Equal(Flows.Length, packet.RecordCount);
            for (int i = 0; i < Flows.Length; i++)
            {
                Flow f = Flows[i];
                FlowRecord r = packet.Records[i];
                Assert.Equal(IPAddress.Parse(f.Src), r.Source);
                Assert.Equal(IPAddress.Parse(f.Dst), r.Destination);
                Assert.Equal(IPAddress.Parse("10.0.0.254"), r.NextHop);
                // Comparing boxed values checks that each parsed field has the same type as the
                // table's (ushort, uint or byte), not only the same value.
                Assert.Equal(new object[] { f.In, f.Out, f.SrcPort, f.DstPort }, new object[] { r.InboundInterfaceIndex, r.OutboundInterfaceIndex, r.SourcePort, r.DestinationPort });
                Assert.Equal(new object[] { f.Packets, f.Bytes, f.First, f.Last }, new object[] { r.PacketCount, r.ByteCount, r.SysUpTimeAtFlowStart, r.SysUpTimeAtFlowEnd });
                Assert.Equal(new object[] { f.Proto, f.Tos, f.Flags }, new object[] { r.ProtocolType, r.TypeOfService, r.TCPFlags });
            }
        }

        /// <summary>
        /// Checks that the service reports Running after Start and stops reporting it after Stop.
        /// It then checks that the port can be bound again, so Stop really closed the socket.
        /// </summary>
        [Fact]
        public void StartsListeningOnItsPortAndStopFreesThePort()
        {
            ushort port;
            using (var rig = new Rig())
            {
                port = rig.Port;
                Assert.True(rig.Service.Running);
                rig.SendAndReceive(Datagram(5, Flows));
                rig.Service.Stop();
                Assert.False(rig.Service.Running);
            }
            using (var rebind = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Without SO_REUSEADDR (which Mono sets by default) this bind fails while the port is held.
                rebind.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                // Bind throws if the service still holds the port after Stop.
                rebind.Bind(new IPEndPoint(IPAddress.Any, port));
            }
        }

        [Fact]
        public void V5DatagramIsParsedIntoItsFlowRecords()
        {
            using (var rig = new Rig())
            {
                var packet = Assert.IsType<NetFlowPacketV5>(rig.SendAndReceive(Datagram(5, Flows)));
                Assert.Equal(NetFlowVersion.Version5, packet.Version);
                // 42ul and (short)100 pin the property types as well, as the boxed comparison
                // tells them apart.
                Assert.Equal(new object[] { 42ul, (byte)1, (byte)2, (byte)1, (short)100 },
                    new object[] { packet.FlowSequence, packet.EngineType, packet.EngineID, packet.SamplingMode, packet.SamplingRate });
                AssertRecords(packet);
            }
        }

        [Fact]
        public void V1DatagramIsParsedIntoItsFlowRecords()
        {
            using (var rig = new Rig())
            {
                var packet = Assert.IsType<NetFlowPacketV1>(rig.SendAndReceive(Datagram(1, Flows)));
                Assert.Equal(NetFlowVersion.Version1, packet.Version);
                AssertRecords(packet);
            }
        }

        /// <summary>
        /// The first datagram from a sender raises CollectorDetected with the interfaces seen in
        /// its flows; later flows from the same sender add to that collector.
        /// </summary>
        [Fact]
        public void FirstPacketFromNewSenderRaisesCollectorDetectedWithItsInterfaces()
        {
            using (var rig = new Rig())
            {
                DateTime before = DateTime.Now;
                rig.SendAndReceive(Datagram(5, Flows.Take(2).ToArray()));
                NetFlowCollector collector;
                Assert.True(rig.Collectors.TryTake(out collector, Wait));
                Assert.Equal(IPAddress.Loopback, collector.Address);
                Assert.Equal(rig.Port, collector.Port);
                // The first two flows use In 1 / Out 2 and In 3 / Out 1, so the interfaces seen
                // are 1, 2 and 3.
                Assert.Equal(new ushort[] { 1, 2, 3 }, collector.GetInterfaces().Select(n => n.SNMPIndex).OrderBy(i => i));
                Assert.All(collector.GetInterfaces(), n => Assert.InRange(n.LastSeen, before, DateTime.Now));

                // A later packet from the same sender adds its new interface to the same collector.
                rig.SendAndReceive(Datagram(5, new[] { new Flow { Src = "1.1.1.1", Dst = "2.2.2.2", In = 7, Out = 1 } }));
                NetFlowCollector again;
                // No second event arrives within 200 ms, because this sender is already known.
                Assert.False(rig.Collectors.TryTake(out again, TimeSpan.FromMilliseconds(200)));
                // The service keys its collectors by sender address and keeps the same object for
                // it.
                Assert.Same(collector, rig.Service.GetCollectors()[IPAddress.Loopback]);
                Assert.True(collector.HasInterface(7));
            }
        }

        [Fact]
        public void ShortOrForeignDatagramsAreDroppedAndTheReceiverGoesOn()
        {
            using (var rig = new Rig())
            {
                byte[] v5 = Datagram(5, Flows);
                // 20 bytes is shorter than the 24-byte v5 header.
                rig.Send(v5.Take(20).ToArray());                          // shorter than the v5 header
                rig.Send(v5.Take(24 + 48 * 2).ToArray());                 // header says 3 records, 2 present
                // A v1 header plus two full 48-byte records and 10 bytes of the third, so 16 + 96
                // + 10 = 122 bytes.
                rig.Send(Datagram(1, Flows).Take(16 + 48 * 2 + 10).ToArray());
                // Byte 1 is the low byte of the big-endian version field, so this turns version 5
                // into 7.
                byte[] v7 = Datagram(5, Flows); v7[1] = 7;                // another version
                rig.Send(v7);
                rig.Send(new byte[0]);

                // The queue is first in, first out, so this packet is the first one processed. If
                // any malformed datagram had produced a packet, it would be returned here and the
                // version check would fail.
                var packet = rig.SendAndReceive(Datagram(1, Flows));
                Assert.Equal(NetFlowVersion.Version1, packet.Version);
                // Nothing else is left in the queue, and no malformed datagram raised a critical
                // error or stopped the service.
                Assert.Equal(0, rig.Recorder.Packets.Count);
                Assert.Empty(rig.Errors);
                Assert.True(rig.Service.Running);
            }
        }

        /// <summary>
        /// A port already bound by another socket must be reported through CriticalError with the
        /// port in its message.
        /// </summary>
        [Fact]
        public void PortInUseIsReportedAsCriticalError()
        {
            using (var holder = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Mono sets SO_REUSEADDR on every socket; without it here the port is really taken.
                holder.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                holder.Bind(new IPEndPoint(IPAddress.Any, 0));
                ushort port = (ushort)((IPEndPoint)holder.LocalEndPoint).Port;
                var service = new ReceiverService();
                var errors = new BlockingCollection<string>();
                service.CriticalError += (s, e) => errors.Add(e.Message);
                service.Port = port;
                service.Start();
                try
                {
                    string message;
                    // Start itself does not throw. The bind failure reaches the test only through
                    // the event within the wait, and its message must name the port.
                    Assert.True(errors.TryTake(out message, Wait));
                    Assert.Contains(port.ToString(), message);
                }
                finally
                {
                    service.Stop();
                }
            }
        }
    }
}
