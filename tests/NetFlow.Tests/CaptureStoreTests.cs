/*
 * Runs one real NetFlow v5 capture into a copied Access store, then checks what the store's
 * queries return for it. CaptureStoreFixture does the capture once for the whole class: it seeds
 * two service ports, waits for the loopback device and interface 2 to become known, captures five
 * flow datagrams from two senders, waits for the stored flows and for name resolution, and then
 * stops. Every test in CaptureStoreTests shares that one store file through IClassFixture. Tests
 * that write to the store undo their change or only touch data that no other test reads.
 * AssertSeries and Rows turn tables into values that can be compared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// One capture as 006 runs it: a store copied from the template netflow.mdb with its service
    /// ports, a receiver on a free port, the capture of interface 2 of the device at 127.0.0.1
    /// started through NetFlowCollector.StartCapture, real v5 datagrams, name resolution (the
    /// store's refresh runs once a minute), then the stop.
    /// </summary>
    public sealed class CaptureStoreFixture : IDisposable
    {
        /// <summary>
        /// The interface the capture is started on. Flows whose two interface numbers do not
        /// include it are expected to stay out of the store.
        /// </summary>
        public const int Interface = 2;
        public readonly string StorePath;
        public readonly AccessNetFlowDataStore Store;
        /// <summary>
        /// Start is truncated to the whole second before StartCapture. End is rounded past the
        /// second of the stop. Together they bound every stored timestamp.
        /// </summary>
        public readonly DateTime Start;
        public readonly DateTime End;

        public CaptureStoreFixture()
        {
            StorePath = NewStoreFile();
            Store = new AccessNetFlowDataStore(StorePath);
            var services = new NetFlowDS.ServicePortsTable();
            services.AddServicePortsInfo(80, 6, "http");
            services.AddServicePortsInfo(53, 17, "domain");
            Store.ServicePortsDAL.AddServices(services);

            var receiver = new ReceiverService();
            NetFlowCollector collector = null;
            // Only a collector for the loopback address is kept, so the second sender on another
            // local address never replaces it.
            receiver.CollectorDetected += (s, e) => { if (e.Collector.Address.Equals(IPAddress.Loopback)) collector = e.Collector; };
            receiver.Port = (ushort)NetFlowDatagrams.FreeUdpPort();
            receiver.Start();
            try
            {
                // The receiver is the "device" target. Both senders bind to port 0, so the OS
                // picks their source ports.
                var device = new IPEndPoint(IPAddress.Loopback, receiver.Port);
                using (var sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                using (var otherDevice = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
                {
                    // Before the capture: makes the device and its interface known, is not stored.
                    byte[] hello = NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.7", 7000, "127.0.0.1", 7001, 6, 2, 3, 9999));
                    // The hello datagram is sent again on every 100 ms poll until the collector
                    // exists and knows interface 2, for at most 10 seconds.
                    WaitFor(() => { sender.Send(hello, hello.Length, device); return collector != null && collector.HasInterface(Interface); }, 10);

                    Start = Second(DateTime.Now);
                    collector.StartCapture(Store, Interface);
                    // Of these five datagrams, only the 5000-byte and 20000-byte TCP flows and the
                    // 300-byte UDP flow use interface 2. The 7777-byte and 8888-byte flows use
                    // interfaces 4 and 5. The 6666-byte flow comes from the other sender.
                    Send(sender, device, NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.1", 1234, "127.0.0.1", 80, 6, 2, 3, 5000),
                                            NetFlowDatagrams.Flow("127.0.0.1", 80, "192.0.2.1", 1235, 6, 3, 2, 20000),
                                            NetFlowDatagrams.Flow("192.0.2.9", 22, "192.0.2.8", 2222, 6, 4, 5, 7777)));
                    Send(sender, device, NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.1", 5353, "192.0.2.3", 53, 17, 2, 3, 300)));
                    Send(sender, device, NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.9", 23, "192.0.2.8", 2223, 6, 5, 4, 8888)));
                    Send(otherDevice, device, NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.5", 443, "192.0.2.6", 4443, 6, 2, 3, 6666)));
                    // Waits for the three flows on interface 2 to be written.
                    WaitFor(() => Count("SELECT COUNT(*) FROM FlowStats") >= 3, 10);
                    // 150 seconds covers more than two once-a-minute refresh runs before the
                    // loopback name is expected.
                    WaitFor(() => Count("SELECT COUNT(*) FROM FlowCorrelation WHERE Hostname = 'localhost'") == 1, 150);
                    collector.StopCapture(Store);
                    // For example, a stop at 10:15:30.7 gives an End of 10:15:31, so the last
                    // stored second is inside the range.
                    End = Second(DateTime.Now).AddSeconds(1);
                }
            }
            finally
            {
                // Runs even when a wait times out, so the receiver's port is released and the
                // construction failure still surfaces.
                receiver.Stop();
            }
            // A name answer with a domain, as the resolver writes it (the host has no such name).
            Store.ExecuteNonQuery("UPDATE FlowCorrelation SET Hostname = 'www.example.com', DomainName = 'example.com' WHERE IPAddress = '192.0.2.1'");
        }

        /// <summary>
        /// Runs a scalar SQL query against the shared store and reads the result as an int.
        /// </summary>
        public int Count(string sql)
        {
            return Store.ExecuteScalar<int>(sql);
        }

        /// <summary>
        /// Each call returns a new query service set to both traffic directions and to the captured
        /// interface. Tests can change it without affecting each other.
        /// </summary>
        public INetFlowQueryService Query()
        {
            INetFlowQueryService query = Store.GetQueryService();
            query.TrafficDirection = TrafficDirection.All;
            query.InterfaceIndex = Interface;
            return query;
        }

        public void Dispose()
        {
            // The store is disposed before the file is deleted, so the file is no longer in use
            // when it is removed.
            Store.Dispose();
            File.Delete(StorePath);
        }

        public static string NewStoreFile()
        {
            // The template store lies next to the assembly that defines AccessNetFlowDataStore.
            string template = Path.Combine(Path.GetDirectoryName(typeof(AccessNetFlowDataStore).Assembly.Location), "netflow.mdb");
            // A GUID in "N" form (32 hex digits) gives every copy its own name, so fixtures and
            // tests never share a file by accident.
            string path = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N") + ".nfa");
            File.Copy(template, path, true);
            return path;
        }

        private static DateTime Second(DateTime time)
        {
            // Drops the milliseconds and sub-millisecond ticks. For example, 10:15:30.7 becomes
            // 10:15:30.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        private static void WaitFor(Func<bool> condition, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the deadline, so a condition that turns true just
            // after the deadline still passes. Otherwise it polls every 100 ms and throws
            // TimeoutException.
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException("The capture did not reach the expected state.");
                Thread.Sleep(100);
            }
        }

        private static void Send(UdpClient client, IPEndPoint target, byte[] datagram)
        {
            client.Send(datagram, datagram.Length, target);
        }
    }

    public class CaptureStoreTests : IClassFixture<CaptureStoreFixture>
    {
        private readonly CaptureStoreFixture _capture;

        public CaptureStoreTests(CaptureStoreFixture capture)
        {
            _capture = capture;
        }

        [Fact]
        public void StoresTheFlowsOfTheCapturedInterfaceAndDeviceOnly()
        {
            INetFlowQueryService query = _capture.Query();
            query.InterfaceIndex = 0;
            DataTable protocols = query.GetProtocols(0, DateTime.MinValue, DateTime.MaxValue);

            // With the interface filter set to 0, the totals must still be only those of the flows
            // on interface 2. TCP gives 5000 + 20000 = 25000 bytes and UDP gives 300 bytes. Rows
            // come in falling byte order.
            Assert.Equal(new[] { "6:25000:20", "17:300:10" }, Rows(protocols, "Protocol", "TotalBytes", "TotalPackets"));
            // The datagram from the second sender must not add a node or an interface to the
            // store.
            Assert.Equal("127.0.0.1", _capture.Store.NodesDAL.GetNodes().Single().IPAddress);
            Assert.Equal(CaptureStoreFixture.Interface, _capture.Store.InterfacesDAL.GetInterfaces().Single().InterfaceIndex);
        }

        [Fact]
        public void MinAndMaxDateBoundTheCapture()
        {
            INetFlowQueryService query = _capture.Query();
            DateTime min = query.GetMinDate(), max = query.GetMaxDate();

            // Min and max must lie in order within the Start–End window set by the fixture.
            Assert.InRange(min, _capture.Start, max);
            Assert.InRange(max, min, _capture.End);
        }

        [Fact]
        public void TopSummariesGiveTheirTotals()
        {
            INetFlowQueryService query = _capture.Query();
            DateTime start = _capture.Start, end = _capture.End;

            // Port 80 takes both TCP flows (5000 + 20000 = 25000 bytes) and ranks above port 1235
            // with 20000 bytes.
            Assert.Equal(new[] { "80:25000", "1235:20000" }, Rows(query.GetApplications(2, start, end), "Application", "TotalBytes"));
            Assert.Equal(new[] { "6:25000", "17:300" }, Rows(query.GetProtocols(5, start, end), "Protocol", "TotalBytes"));
            // The first source address is in all three stored flows, so it has 25000 + 300 = 25300
            // bytes. Its hostname is the one written by the fixture's update, and the loopback
            // endpoint has 25000 bytes.
            Assert.Equal(new[] { "192.0.2.1:www.example.com:25300", "127.0.0.1:localhost:25000" },
                Rows(query.GetEndpoints(2, start, end), "IPAddress", "Hostname", "TotalBytes"));
            // Only the address given a domain by the fixture's update has one, so the domain total
            // equals that address's 25300 bytes.
            Assert.Equal(new[] { "example.com:25300:30" }, Rows(query.GetDomains(5, start, end), "DomainName", "TotalBytes", "TotalPackets"));
            Assert.Equal(new[] { "127.0.0.1:80:192.0.2.1:1235:20000", "192.0.2.1:1234:127.0.0.1:80:5000" },
                Rows(query.GetConversations(2, start, end), "SourceIPAddress", "SourcePort", "DestIPAddress", "DestPort", "TotalBytes"));
            DataTable applications = query.GetApplications(3, start, end);
            // The Traffic shares of the top three applications must add up to 100, checked to six
            // decimal places.
            Assert.Equal(100.0, applications.Rows.Cast<DataRow>().Sum(r => (double)r["Traffic"]), 6);
        }

        [Fact]
        public void TimeSeriesMatchTheirSummaries()
        {
            INetFlowQueryService query = _capture.Query();
            DateTime start = _capture.Start, end = _capture.End;

            AssertSeries(query.GetApplicationStats(3, start, end), "Application", "80", "1235", "1234");
            AssertSeries(query.GetProtocolStats(5, start, end), "Protocol", "6", "17");
            // Endpoints are ordered by their byte totals: 25300, 25000 and 300.
            AssertSeries(query.GetEndpointStats(5, start, end), "IPAddress", "192.0.2.1", "127.0.0.1", "192.0.2.3");
            AssertSeries(query.GetDomainStats(5, start, end), "DomainName", "example.com");
            AssertSeries(query.GetApplicationStats((ushort)80, 5, start, end), "IPAddress", "127.0.0.1");
            AssertSeries(query.GetProtocolStats((byte)6, 5, start, end), "Application", "80", "1235", "1234");
            AssertSeries(query.GetEndpointStats("127.0.0.1", 5, start, end), "IPAddress", "192.0.2.1");
            AssertSeries(query.GetDomainStats("example.com", 5, start, end), "IPAddress", "192.0.2.1");
            AssertSeries(query.GetConversationStats(3, start, end), "Conversation", "1", "2", "3");

            // Two more flows of 1.5 GB each in the second of the 20000-byte one: over 2^31 bytes in one slot.
            const string bigFlows = "SELECT DT, TimeSpan, NodeID, SourceIPSort, SourcePort, DestIPSort, DestPort, InterfaceIDRx, InterfaceIDTx, Protocol, TotalPackets, 1500000000 FROM FlowStats WHERE TotalBytes = 20000";
            // INSERT ... SELECT with UNION ALL copies the 20000-byte row twice into the same
            // second, each copy with 1500000000 bytes. That slot then holds 3000000000 bytes, more
            // than int.MaxValue (2147483647), and the series sums must still equal their
            // summaries.
            _capture.Store.ExecuteNonQuery("INSERT INTO FlowStats (DT, TimeSpan, NodeID, SourceIPSort, SourcePort, DestIPSort, DestPort, InterfaceIDRx, InterfaceIDTx, Protocol, TotalPackets, TotalBytes) " + bigFlows + " UNION ALL " + bigFlows);
            try
            {
                AssertSeries(query.GetConversationStats(3, start, end), "Conversation", "1", "2", "3");
                AssertSeries(query.GetApplicationStats(3, start, end), "Application", "80", "1235", "1234");
            }
            finally
            {
                // Removes the two copies even when an assertion fails, so the other tests see the
                // original totals.
                _capture.Store.ExecuteNonQuery("DELETE FROM FlowStats WHERE TotalBytes = 1500000000");
            }

            DataTable crosstab = query.GetProtocolStats();
            Assert.Equal(new[] { "DT", "6", "17" }, crosstab.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Empty cells of the crosstab read as DBNull and count as 0. The TCP column must add
            // up to 25000.
            Assert.Equal(25000, crosstab.Rows.Cast<DataRow>().Sum(r => r["6"] is DBNull ? 0 : Convert.ToInt32(r["6"])));
            Assert.Contains("127.0.0.1", query.GetEndpointStats().Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void NameResolutionFillsHostAndCountryOfTheCapturedAddresses()
        {
            var hosts = new DataTable();
            // ORDER BY 1 sorts the rows by the address text.
            _capture.Store.ExecuteQuery("SELECT IPAddress, Hostname, Country FROM FlowCorrelation ORDER BY 1", hosts);

            Assert.Equal(new[] { "127.0.0.1:localhost:Loopback", "192.0.2.1:www.example.com:Documentation", "192.0.2.3:192.0.2.3:Documentation" },
                Rows(hosts, "IPAddress", "Hostname", "Country"));
            // Once resolution has finished, no address may be left in the queue table.
            Assert.Equal(0, _capture.Count("SELECT COUNT(*) FROM NetFlowAddressToResolve"));
        }

        [Fact]
        public void ServicePortNamesAreSavedAndReadBack()
        {
            NetFlowDS.ServicePortsTable services = _capture.Store.ServicePortsDAL.GetServices();
            Assert.Equal("domain", services.FindByPortProtocol(53, 17).ServiceName);
            // Renames the TCP port 80 service and saves it through the shared store.
            services.FindByPortProtocol(80, 6).ServiceName = "web";
            _capture.Store.ServicePortsDAL.AddServices(services);

            // A second store on the same file must read the saved name back.
            using (var reopened = new AccessNetFlowDataStore(_capture.StorePath))
                Assert.Equal("web", reopened.ServicePortsDAL.GetServices().FindByPortProtocol(80, 6).ServiceName);
        }

        [Fact]
        public void AReopenedCaptureGivesTheSameAnswers()
        {
            INetFlowQueryService query = _capture.Query();
            using (var reopened = new AccessNetFlowDataStore(_capture.StorePath))
            {
                INetFlowQueryService again = reopened.GetQueryService();
                again.TrafficDirection = TrafficDirection.All;
                again.InterfaceIndex = CaptureStoreFixture.Interface;

                Assert.Equal(query.GetMaxDate(), again.GetMaxDate());
                Assert.Equal(Rows(query.GetEndpoints(5, _capture.Start, _capture.End), "IPAddress", "Hostname", "TotalBytes", "TotalPackets"),
                    Rows(again.GetEndpoints(5, _capture.Start, _capture.End), "IPAddress", "Hostname", "TotalBytes", "TotalPackets"));
            }
        }

        [Fact]
        public void MissingFilesEmptyStoresAndBadQueriesReportAsIntended()
        {
            // A random GUID file name in the temp folder does not exist, so the constructor must
            // throw ApplicationException.
            Assert.Throws<ApplicationException>(() => new AccessNetFlowDataStore(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".nfa")));
            Assert.ThrowsAny<DbException>(() => _capture.Store.ExecuteQuery("SELECT NoSuchColumn FROM FlowStats", new DataTable()));

            // A fresh copy of the template holds no flows, which gives the empty-store case.
            string path = CaptureStoreFixture.NewStoreFile();
            try
            {
                using (var empty = new AccessNetFlowDataStore(path))
                {
                    INetFlowQueryService query = empty.GetQueryService();
                    Assert.Equal(DateTime.MinValue, query.GetMinDate());
                    Assert.Equal(0, query.GetApplicationStats(5, DateTime.MinValue, DateTime.MaxValue).Tables["Stats"].Rows.Count);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>Each series column holds the bytes of its summary row (empty cells read 1).</summary>
        private static void AssertSeries(DataSet set, string key, params string[] keys)
        {
            DataTable summary = set.Tables["Summary"], stats = set.Tables["Stats"];
            // The summary rows must carry exactly these keys, in this order.
            Assert.Equal(keys, summary.Rows.Cast<DataRow>().Select(r => r[key].ToString()));
            foreach (DataRow row in summary.Rows)
            {
                // Each summary key is also a column name of the Stats table. The cells of that
                // column are summed, leaving out values of 1 or less.
                long bytes = stats.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[row[key].ToString()])).Where(b => b > 1).Sum();
                Assert.Equal(Convert.ToInt64(row["TotalBytes"]), bytes);
            }
        }

        private static string[] Rows(DataTable table, params string[] columns)
        {
            // Joins the named cells of each row with ':', for example "6:25000:20". DBNull becomes
            // an empty string.
            return table.Rows.Cast<DataRow>().Select(r => string.Join(":", columns.Select(c => Convert.ToString(r[c])))).ToArray();
        }
    }
}
