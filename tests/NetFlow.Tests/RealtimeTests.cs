/*
 * Exercises the NetFlow Realtime program from several sides: its executable run as a separate
 * process, its configuration and traffic windows, its command-line parser, the help request of a
 * further start, and the SNMP traffic poller against a device fixture. Window tests post their
 * bodies to the shared UI thread through Ui and wait on conditions with Pump, which keeps
 * messages, timers and the UDP receiver running while the asserts poll. Capture files are built by
 * the CaptureFiles helper and deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using TrafficMonitor;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Properties;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using Xunit;

using static NetFlow.Tests.CaptureFiles;
using static NetFlow.Tests.UiTest;

namespace NetFlow.Tests
{
    /// <summary>
    /// 006, NetFlow Realtime: the start command, and behind the licence check its two windows
    /// (ConfigurationForm, a TrafficForm over a capture file) and its command line. The windows
    /// share one UI thread, as in the program (ConfigurationForm is a singleton).
    /// </summary>
    public class RealtimeTests
    {
        [Fact]
        public void StartCommandLogsTheRefusedLicenceAndEnds()
        {
            // Runs the executable under mono with standard output and error redirected, then
            // expects it to exit within 60 s with the licence failure text in either stream.
            StartCommand.AssertLogsTheRefusedLicenceAndEnds(ExePath());
        }

        [Fact]
        public void ConfigurationFormShowsMenuBarGridAndPortAndListsADeviceThatSendsNetFlow()
        {
            // The body runs on the one STA thread. The first Ui call sets
            // Settings.Default.NetFlowPort to a free UDP port before that thread starts, so the
            // port read below is already that free port.
            Ui(() =>
            {
                int port = Settings.Default.NetFlowPort;
                // Instance is a singleton, so this window is the same object in every test on this
                // thread. It is hidden at the end rather than closed so that it can be shown
                // again.
                var form = ConfigurationForm.Instance;
                form.Show();
                // Show returns before the window is up; pumping for up to 10 s lets it finish
                // before its controls are searched.
                Assert.True(Pump(() => form.Visible, 10000));

                var menu = Find<MenuStrip>(form).Single();
                // Only visible top-level items are compared, with the mnemonic ampersands removed,
                // so "&File" counts as "File".
                Assert.Equal(new[] { "File", "Edit", "Tools", "Help" }, menu.Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i.Text.Replace("&", "")));
                Assert.All(menu.Items.Cast<ToolStripMenuItem>(), m => Assert.NotEmpty(m.DropDownItems));
                // The port box has to show the port the receiver listens on, which is the setting
                // read above.
                Assert.Equal(port, (int)Find<NumericUpDown>(form).Single().Value);
                var grid = Find<DataGridView>(form).Single();
                Assert.True(grid.Visible);

                // The receiver listens on the port of the box: a v5 datagram from 127.0.0.2 (no
                // SNMP agent there, so no lookup renames its interfaces) puts the device with the
                // interface it came in on into the grid, and the timer ticks the interface's
                // "sending NetFlow" mark.
                using (var device = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
                {
                    // Input interface 7 and output 3: the device is expected to appear in the grid
                    // with the interface its traffic came in on, "Interface 7".
                    byte[] datagram = NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.1", 1234, "127.0.0.1", 80, 6, 7, 3, 5000));
                    device.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, port));
                    // The address and the interface name must be in the same row; a match split
                    // across two rows does not count.
                    Func<DataGridViewRow> row = () => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, "127.0.0.2")) &&
                                                                                                         r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, "Interface 7")));
                    // This waits up to 15 s for the datagram to be received, the collector to be
                    // detected and the row to be added.
                    Assert.True(Pump(() => row() != null, 15000), "the device is not listed");
                    // The mark is an Image cell value that a timer sets later, so this is polled
                    // separately after the row has appeared.
                    Assert.True(Pump(() => row().Cells.Cast<DataGridViewCell>().Any(c => c.Value is System.Drawing.Image), 10000), "no NetFlow mark");
                }
                // The singleton is hidden rather than disposed, because a later test on the same
                // UI thread uses it again.
                form.Hide();
            });
        }

        [Fact]
        public void TrafficFormOverACaptureShowsTreeChartsStatusBarAndTheSelectedCategory()
        {
            // The first flow comes in on interface 2 (input 2) and the second goes out on it
            // (output 2). The file therefore holds traffic in both directions for port 80.
            string path = Capture(NetFlowDatagrams.Flow("192.0.2.1", 1234, "127.0.0.1", 80, 6, 2, 3, 5000),
                                  NetFlowDatagrams.Flow("127.0.0.1", 80, "192.0.2.1", 1234, 6, 3, 2, 20000));
            try
            {
                Ui(() =>
                {
                    // Opening the file adds a TrafficForm to TrafficForm.TrafficForms, and Last
                    // picks the newest one.
                    FileHelper.OpenCaptureFile(path);
                    var form = TrafficForm.TrafficForms.Last();
                    try
                    {
                        Assert.True(Pump(() => form.Visible, 10000));
                        var tree = Find<CategoryPaneView>(form).Single();
                        // Five top-level nodes, one for each traffic category of the tree.
                        Assert.Equal(5, tree.Nodes.Count);
                        var charts = Find<ControlTraffic.ControlTraffic>(form).ToList();
                        Assert.Equal(2, charts.Count(c => c.Visible));
                        Assert.True(Find<StatusStrip>(form).Single().Visible);

                        // The file's port 80 is in the tree; selecting the applications node
                        // fills the inbound grid with it.
                        var applications = tree.GetTopLevelNode(NetFlowDataCategory.Applications);
                        // The node for port 80 arrives asynchronously from the stored flows, so
                        // this is polled before the node is selected.
                        Assert.True(Pump(() => applications.FindNodeByValue(v => v is ServiceInfo && ((ServiceInfo)v).Port == 80) != null, 5000));
                        ((TreeView)tree).SelectedNode = applications;
                        // The inbound chart is the ControlTraffic named controlTrafficIn; its own
                        // DataGridView holds the rows for the selection.
                        var inbound = Find<DataGridView>(charts.Single(c => c.Name == "controlTrafficIn")).Single();
                        // Cell values are compared as text, so a numeric 80 and a string "80" both
                        // match.
                        Assert.True(Pump(() => inbound.Rows.Cast<DataGridViewRow>().Any(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.Value) == "80")), 10000), "no port 80 in the inbound grid");
                    }
                    finally
                    {
                        // Closing and disposing in finally keeps a failed assert from leaving a
                        // window open on the shared UI thread.
                        form.Close();
                        form.Dispose();
                    }
                });
            }
            finally
            {
                // The file is deleted only after Ui has returned, when the window that had it open
                // is gone.
                File.Delete(path);
            }
        }

        [Fact]
        public void CommandLineGivesDeviceInterfaceAndCredentialsAndHelpSwitchRaisesHelp()
        {
            // "/d host:port" gives the device address and the port 2056. "/i 3" adds interface 3
            // to the device, and "/v2 public" gives v2 credentials with community "public".
            var data = Parse("/d", "127.0.0.1:2056", "/i", "3", "/v2", "public");
            Assert.Equal("127.0.0.1", data.Device.IPAddress);
            Assert.Equal((ushort)2056, data.Port);
            Assert.True(data.Device.Interfaces.Contains(3));
            Assert.Equal("public", ((SNMPCredentialsV2)data.Device.Credentials).CommunityString);

            // Without a port after the address the parse still succeeds; "/v1" gives SNMP1
            // credentials.
            Assert.Equal(SNMPVersion.SNMP1, Parse("/d", "127.0.0.1", "/v1", "private").Device.Credentials.Version);

            // The eight "/v3" values come in this order: user, context, authentication password,
            // authentication type, authentication key, privacy password, privacy type, privacy
            // key. "/v3" can also come before "/d".
            var v3 = (SNMPCredentialsV3)Parse("/v3", "user", "ctx", "authpw", "SHA1", "authkey", "privpw", "AES", "privkey", "/d", "127.0.0.1").Device.Credentials;
            Assert.Equal(new[] { "user", "ctx", "authpw", "authkey", "privpw", "privkey" },
                         new[] { v3.UserName, v3.ContextName, v3.AuthenticationPassword, v3.AuthenticationKey, v3.PrivacyPassword, v3.PrivacyKey });
            Assert.Equal(AuthenticationTypes.SHA1, v3.AuthenticationType);
            Assert.Equal(PrivacyTypes.AES, v3.PrivacyType);
            // "/v2" on its own, with no community and no "/d", parses to null.
            Assert.Null(Parse("/v2"));

            // "/?" from a further start raises HelpRequested; the program's own handler (a
            // message box with the command-line help) is swapped for a recorder.
            var app = NetFlowApplication.Instance;
            // The delegate is bound to the application instance and its Application_HelpRequested
            // method. Delegates with the same target and method are equal, so removing this one
            // takes the program's own handler off the event.
            var own = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), app, "Application_HelpRequested");
            bool helped = false;
            EventHandler recorder = (s, e) => helped = true;
            app.HelpRequested -= own;
            app.HelpRequested += recorder;
            try
            {
                // OnStartupNextInstance is not public, so it is invoked through reflection, as a
                // second start with the argument "/?" would call it. The second argument, false,
                // does not ask for the window to be brought to the foreground.
                typeof(NetFlowApplication).GetMethod("OnStartupNextInstance", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(app, new object[] { new StartupNextInstanceEventArgs(new[] { "/?" }.ToList().AsReadOnly(), false) });
            }
            finally
            {
                // The original handler is restored in finally, so a failure here does not leave
                // the recorder on the singleton application.
                app.HelpRequested -= recorder;
                app.HelpRequested += own;
            }
            // This is checked after the restore, so the event handlers are back in their original
            // state whatever the outcome.
            Assert.True(helped);
            Assert.Contains("/v3", Resources.ComandLineHelp);
        }

        // Helpers

        private static NetFlowApplicationData Parse(params string[] args)
        {
            return NetFlowApplicationData.Parse(args);
        }

        /// <summary>bin/NetFlowRealtime.exe of the repository (the start command), else the one beside the tests.</summary>
        private static string ExePath()
        {
            // The search starts in the directory of the assembly that holds ConfigurationForm and
            // walks up one parent at a time.
            string location = typeof(ConfigurationForm).Assembly.Location;
            for (var dir = new DirectoryInfo(Path.GetDirectoryName(location)); dir != null; dir = dir.Parent)
            {
                string exe = Path.Combine(dir.FullName, "bin", "NetFlowRealtime.exe");
                // A directory counts as the repository root only if it has Directory.Build.props
                // and also a built bin/NetFlowRealtime.exe.
                if (File.Exists(Path.Combine(dir.FullName, "Directory.Build.props")) && File.Exists(exe))
                    return exe;
            }
            // If no directory up to the root matches, the assembly's own path is used as the
            // executable.
            return location;
        }
    }

    /// <summary>
    /// The traffic figures of the device grid: TrafficPoller reads the octet counters of the
    /// device stand-in (snmpd; ifIndex 1 is lo) and turns them into byte rates.
    /// </summary>
    [Collection(DeviceCollection.Name)]
    public class RealtimeMonitorTests
    {
        public RealtimeMonitorTests(DeviceFixture device)
        {
        }

        [Fact]
        public void TrafficPollerFillsTheInterfaceRatesFromTheDeviceCounters()
        {
            // SNMP v2 credentials with the fixture's read community let the poller read the
            // fixture's interface counters.
            var device = new NetworkDevice("device", DeviceFixture.Address, new VendorInfo()) { Credentials = new SNMPCredentialsV2(DeviceFixture.ReadCommunity) };
            // The interface number is 1, which is lo on the fixture; the UDP traffic below uses
            // loopback, so it adds to this interface's counters.
            var lo = new NetworkInterfaceInfo(device, 1, "lo");
            device.Interfaces.Add(lo);
            var poller = new TrafficPoller();
            try
            {
                // After AddDevice, each UpdateMonitoringInfo call polls this device's interfaces.
                poller.AddDevice(device);
                using (var sink = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                using (var source = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    // Each round sends 20 datagrams of 8000 bytes, 160,000 bytes in all, from one
                    // loopback socket to the other.
                    var payload = new byte[8000];
                    var watch = Stopwatch.StartNew();
                    // Sending and polling repeat every 500 ms until both the in and out figures
                    // are non-zero. The assert fails the test after 20 s.
                    while (lo.InTraffic == 0 || lo.OutTraffic == 0)
                    {
                        Assert.True(watch.ElapsedMilliseconds < 20000, "no traffic figures");
                        for (int i = 0; i < 20; i++)
                            source.Send(payload, payload.Length, (IPEndPoint)sink.Client.LocalEndPoint);
                        // The poll is done by hand here, once per round, right after the traffic
                        // is sent.
                        poller.UpdateMonitoringInfo();
                        Thread.Sleep(500);
                    }
                }
            }
            finally
            {
                // Terminate runs in finally, so the poller is shut down even when the wait for
                // figures fails.
                poller.Terminate();
            }
        }
    }
}
