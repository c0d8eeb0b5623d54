/*
 * Drives the shared main configuration form on the UI thread and checks how it lists
 * NetFlow-exporting devices, looks them up over SNMP, shows their traffic, and handles adding,
 * removing and changing the credentials of a device. The form's controls and storage are private,
 * so they are reached by reflection through Field. Export builds a datagram and sends it from a
 * loopback socket to the form's receive port, and each test then pumps the UI until the grid shows
 * the expected group or interface rows. The form instance outlives each test, so each test first
 * brings the device back with ExportedAndLookedUp or removes it with Remove. The constructor and
 * Dispose move the user's credential store file aside, so each test starts with no store file on
 * disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using TrafficMonitor;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Properties;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using Xunit;

using static NetFlow.Tests.UiTest;

namespace NetFlow.Tests
{
    /// <summary>
    /// 006, the main window (ConfigurationForm) with the device stand-in: the receiver's port, the
    /// devices that export NetFlow (127.0.0.1 sends the datagrams from a socket bound on
    /// 127.0.0.1), their lookup over SNMP, their traffic figures, and adding, removing and
    /// changing the credentials of a device. The form is the one singleton of the 006 tests, so
    /// each test first makes the device export and waits for its lookup.
    /// </summary>
    [Collection(DeviceCollection.Name)]
    public sealed class MainWindowDeviceTests : IDisposable
    {
        /// <summary>
        /// Every helper filters grid rows by this address, and Export sends from it by default, so
        /// the form sees those datagrams as coming from this device.
        /// </summary>
        private const string Device = DeviceFixture.Address;
        /// <summary>
        /// The group row's description once the SNMP lookup has named the device.
        /// </summary>
        private const string DeviceName = "netflow-router";       // sysName of stubs/device/snmpd.conf
        /// <summary>
        /// Contents of the credential store file found before the test, or null when there was
        /// none; Dispose writes it back.
        /// </summary>
        private readonly string _savedCredentials;

        /// <summary>Each test starts from a new credential store (only "public"); the user's one is put back after.</summary>
        public MainWindowDeviceTests(DeviceFixture device)
        {
            // The file is read and then deleted, so the form's credential store starts empty for
            // this test.
            string path = CredentialStorePath;
            if (File.Exists(path))
            {
                _savedCredentials = File.ReadAllText(path);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Deletes whatever store the test left, then restores the saved one; when nothing was
        /// saved, no store file remains.
        /// </summary>
        public void Dispose()
        {
            File.Delete(CredentialStorePath);
            if (_savedCredentials != null)
                File.WriteAllText(CredentialStorePath, _savedCredentials);
        }

        /// <summary>
        /// Moves the receiver with Apply, then checks that the NetFlow mark on interface 1 appears
        /// while flows arrive on the new port and clears once they stop.
        /// </summary>
        [Fact]
        public void ApplyMovesTheReceiverToTheNewPortAndTheNetFlowMarkFollowsTheFlows()
        {
            Ui(() =>
            {
                var form = Shown();
                int oldPort = form.SelectedPort;
                int newPort = NetFlowDatagrams.FreeUdpPort();
                // The timeout is lowered to 2 so the mark clears soon after the flows stop; the
                // finally block restores the old value.
                int timeout = Settings.Default.NetFlowTimeout;
                Settings.Default["NetFlowTimeout"] = 2;
                try
                {
                    Field<NumericUpDown>(form, "PortNumericUpDown").Value = newPort;
                    var apply = Field<Button>(form, "ApplyButton");
                    Assert.True(apply.Enabled);
                    apply.PerformClick();
                    // Apply disables itself once the new port has taken effect.
                    Assert.False(apply.Enabled);
                    // Binding the old port throws if the receiver still holds it, so this line
                    // also fails the test when the receiver did not let it go.
                    new UdpClient(new IPEndPoint(IPAddress.Loopback, oldPort)).Close();   // the old port is free again

                    Func<bool> marked = () => Interface(form, 1)?.SendingNetFlowImage != null;
                    // First waits for any mark left by earlier traffic to clear, so the next mark
                    // can only come from flows on the new port.
                    Assert.True(Pump(() => !marked(), 10000));
                    int pumped = 0;   // the flows keep arriving (every half second) until the mark is shown
                    // Pump calls this lambda repeatedly, and every 50th call (the 1st, the 51st,
                    // the 101st and so on) sends one flow on interface 1 to the new port.
                    Assert.True(Pump(() => { if (pumped++ % 50 == 0) Export(newPort, 1); return marked(); }, 10000), "no NetFlow mark on interface 1");
                    Assert.True(Pump(() => !marked(), 10000), "the mark stays after the flows stopped");
                }
                finally
                {
                    // The timeout and port are put back and Apply is clicked again, so later tests
                    // find the receiver on its original port.
                    Settings.Default["NetFlowTimeout"] = timeout;
                    form.SelectedPort = (ushort)oldPort;
                    Field<Button>(form, "ApplyButton").PerformClick();
                }
            });
        }

        /// <summary>
        /// Checks grouping and ordering of devices in the grid, and that the active and selected
        /// rows stay put when a new device is inserted. It then checks the name, vendor and icon
        /// from the v2c lookup, and that stored SHA/AES v3 credentials drive the next lookup.
        /// </summary>
        [Fact]
        public void LookupGivesNameVendorIconAndInterfacesOverV2cThenOverStoredV3Credentials()
        {
            Ui(() =>
            {
                var form = Shown();
                // A second device lists its interface before the lookup adds the first one's others.
                Remove(form);
                // Removing the device first makes its lookup run again. Flows on interface 1 from
                // the device and on interface 7 from a second loopback address then get both
                // devices listed.
                Export(form.SelectedPort, 1);
                Export(form.SelectedPort, 7, "127.0.0.2");
                ExportedAndLookedUp(form);
                var lo = Interface(form, 1);
                Assert.Equal("lo", lo.InterfaceName);

                // Each device's rows stand together under its own header, the groups in address order.
                var grid = Field<UltraGrid>(form, "MonitorUltraGrid");
                // devices holds, for each group row, the device addresses of its child rows. shown
                // is the flat order in which the rows are rendered, read with the grid taken as a
                // DataGridView.
                var devices = grid.Rows.Cast<UltraGridRow>()
                    .Select(g => g.ChildBands[0].Rows.Cast<UltraGridRow>().Select(r => ((NetworkInterfaceInfo)r.ListObject).DeviceIPAddress).ToList()).ToList();
                var rows = ((DataGridView)grid).Rows.Cast<DataGridViewRow>().ToList();
                var shown = rows.Select(r => ((NetworkInterfaceInfo)r.DataBoundItem).DeviceIPAddress).ToList();
                // The flat rows must be the groups laid end to end, each group must hold a single
                // device, and the groups must be sorted by address as strings.
                Assert.Equal(devices.SelectMany(d => d), shown);
                Assert.All(devices, d => Assert.Single(d.Distinct()));
                Assert.Equal(devices.Select(d => d[0]).OrderBy(d => d), devices.Select(d => d[0]));
                Assert.Contains("127.0.0.2", devices.Select(d => d[0]));
                // Only a group's first row makes room for the header above its text.
                Assert.Equal(shown.Select((d, i) => i == 0 || shown[i - 1] != d), rows.Select(r => r.DefaultCellStyle.Padding.Top > 0));

                // A device listed above leaves the active row and the selected row (of another
                // device, as a start with /d selects it) on their interfaces.
                grid.ActiveRow = grid.Rows.GetAllNonGroupByRows().First(r => r.ListObject == lo);
                // Now the active row is interface 1 of the device, and the only selected row
                // belongs to the second device.
                grid.Selected.Rows.Clear();
                grid.Rows.GetAllNonGroupByRows().First(r => ((NetworkInterfaceInfo)r.ListObject).DeviceIPAddress == "127.0.0.2").Selected = true;
                Export(form.SelectedPort, 3, "127.0.0.10");
                // One more top-level row than before means the new device got its own group
                // header.
                Assert.True(Pump(() => grid.Rows.Count == devices.Count + 1, 10000), "127.0.0.10 is not listed");
                Assert.Equal("127.0.0.2", ((NetworkInterfaceInfo)grid.Selected.Rows.Cast<UltraGridRow>().Single().ListObject).DeviceIPAddress);
                // Both the selection and the active row must still point at the same interface
                // objects after the insert.
                Assert.Same(lo, grid.ActiveRow.ListObject);

                Assert.Equal("Net-SNMP Linux", lo.Device.VendorInfo.DeviceType);
                // The group header shows the icon object of the device's vendor info itself, not a
                // copy.
                Assert.Same(lo.Device.VendorInfo.VendorIcon, GroupRow(form).Appearance.Image);

                // Stored v3 credentials (SHA/AES) given in the change dialog are the ones the next lookup uses.
                ChangeCredentials(form, dialog => V3(dialog, "router-v3", DeviceFixture.V3User, DeviceFixture.V3AuthPassword, DeviceFixture.V3PrivPassword));
                // The lookup with the new credentials runs in the background. This waits up to 20
                // s for interface 1's device to carry v3 credentials with the fixture's user name.
                Assert.True(Pump(() => (Interface(form, 1)?.Device.Credentials as SNMPCredentialsV3)?.UserName == DeviceFixture.V3User, 20000), "the v3 lookup did not finish");
                Assert.Equal(DeviceName, GroupRow(form).Description);
            });
        }

        /// <summary>
        /// Sends UDP traffic over loopback until the polled in and out counters of interface 1
        /// (named lo by the lookup) are both non-zero, then checks how the grid formats them.
        /// </summary>
        [Fact]
        public void TrafficOfEachInterfaceIsPolledAndShownAsByteRate()
        {
            Ui(() =>
            {
                var form = Shown();
                ExportedAndLookedUp(form);
                var grid = Field<UltraGrid>(form, "MonitorUltraGrid");
                using (var sink = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                using (var source = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    // Each pass of Pump sends another 8000-byte datagram between two loopback
                    // sockets, so the counters keep rising until a poll sees them.
                    var payload = new byte[8000];
                    Assert.True(Pump(() =>
                    {
                        source.Send(payload, payload.Length, (IPEndPoint)sink.Client.LocalEndPoint);
                        var lo = Interface(form, 1);
                        return lo != null && lo.InTraffic > 0 && lo.OutTraffic > 0;
                    }, 20000), "no traffic figures for lo");
                }
                // Both traffic cells must read like "1.5 KB/s" or "800 B/s": digits with dots or
                // commas, a space, an optional K, M or G, then B/s.
                var row = ((DataGridView)grid).Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == Interface(form, 1));
                foreach (string column in new[] { "InTraffic", "OutTraffic" })
                {
                    string text = Convert.ToString(row.Cells[column].FormattedValue);
                    Assert.Matches(@"^[\d.,]+ [KMG]?B/s$", text);
                }
            });
        }

        /// <summary>
        /// Covers adding a device through the Tools menu, removal clearing it from storage and the
        /// grid until it exports again, and the SNMP Credentials menu item.
        /// </summary>
        [Fact]
        public void AddedDeviceIsListedRemovedOneStaysAwayUntilItExportsAgainAndToolsOpensTheCredentialsManager()
        {
            Ui(() =>
            {
                var form = Shown();
                ExportedAndLookedUp(form);
                // The device must be unlisted before Add, so the group row that appears can only
                // come from the added device.
                Remove(form);

                // Add: the dialog of the credential manager gives the device and its community.
                using (new Dialogs(dialog => Credentials(dialog, Device, "public"), form))
                    Menu(form, "Tools", "Add NetFlow Device");
                Assert.True(Pump(() => GroupRow(form)?.Description == DeviceName, 20000), "the added device is not listed");
                // Adding through the dialog also puts the device into the form's storage.
                Assert.True(Stored(form));

                Remove(form);
                // Removal takes the device out of storage at once.
                Assert.False(Stored(form));
                // Pump returns false here only when no group row appears within 4 s, so a pending
                // lookup must not bring the device back.
                Assert.False(Pump(() => GroupRow(form) != null, 4000), "the removed device came back");
                // A new datagram from the removed device lists it again.
                Export(form.SelectedPort, 1);
                Assert.True(Pump(() => GroupRow(form) != null, 10000), "the device exporting again is not listed");

                // Tools › SNMP Credentials opens the credentials manager.
                using (var dialogs = new Dialogs(dialog => dialog.Close(), form))
                {
                    Menu(form, "Tools", "SNMP Credentials");
                    // Dialogs records the type name of each dialog it answers; this handler closes
                    // the manager as soon as it opens.
                    Assert.Contains("CredentialsManagerDialog", dialogs.Seen);
                }
            });
        }

        /// <summary>
        /// A lookup with a bad community string must fail without touching the listed name or the
        /// stored credentials, and the failure must be logged.
        /// </summary>
        [Fact]
        public void WrongCommunityLeavesTheDeviceAsItWasAndLogsWhy()
        {
            Ui(() =>
            {
                var form = Shown();
                ExportedAndLookedUp(form);
                // Kept so the test can check that the very same credentials object survives the
                // failed lookup.
                var credentials = Interface(form, 1).Device.Credentials;
                var log = new log4net.Appender.MemoryAppender();
                // Attaching a memory appender this way lets the test wait for the form's log
                // message.
                log4net.Config.BasicConfigurator.Configure(log);
                try
                {
                    ChangeCredentials(form, dialog => Community(dialog, "wrong"));
                    Assert.True(Pump(() => log.GetEvents().Any(e => e.RenderedMessage.Contains("Could not retrieve interfaces for " + Device)), 30000), "no word of the failed lookup");
                    // The name and the identical credentials object remain, so the failed lookup
                    // changed nothing.
                    Assert.Equal(DeviceName, GroupRow(form).Description);
                    Assert.Same(credentials, Interface(form, 1).Device.Credentials);
                }
                finally
                {
                    ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(log);
                    // Restores v2c "public" and waits for a new v2 credentials object, so later
                    // tests look the device up with a working community. The result of this wait
                    // is not asserted.
                    ChangeCredentials(form, dialog => Community(dialog, "public"));
                    Pump(() => Interface(form, 1)?.Device.Credentials is SNMPCredentialsV2 v2 && v2 != credentials, 10000);
                }
            });
        }

        // Helpers

        private static string CredentialStorePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValteMex", "SNMPCredentials.xml");

        /// <summary>
        /// Shows the form's single instance and pumps until it is visible.
        /// </summary>
        private static ConfigurationForm Shown()
        {
            var form = ConfigurationForm.Instance;
            form.Show();
            Assert.True(Pump(() => form.Visible, 10000));
            return form;
        }

        /// <summary>
        /// Reads a private instance field by name. A misspelt name makes GetField return null, so
        /// the GetValue call throws.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>Whether the form's device storage holds the device.</summary>
        private static bool Stored(ConfigurationForm form)
        {
            object storage = Field<object>(form, "_storage");
            // The storage type is reached by reflection, so ContainsDevice is called by name with
            // the device address as its one argument.
            return (bool)storage.GetType().GetMethod("ContainsDevice").Invoke(storage, new object[] { Device });
        }

        /// <summary>The device's NetFlow v5 datagram with one flow in on the interface, sent from 127.0.0.1 (or the address given).</summary>
        private static void Export(int port, int ifIndex, string from = Device)
        {
            // Binding the sending socket to the from address makes that address the datagram's
            // source, which is how the form tells devices apart.
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Parse(from), 0)))
            {
                byte[] datagram = NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.1", 1234, from, 80, 6, ifIndex, 0, 5000));
                device.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, port));
            }
        }

        /// <summary>The device exports; its lookup names it and its interfaces.</summary>
        private static void ExportedAndLookedUp(ConfigurationForm form)
        {
            Export(form.SelectedPort, 1);
            // Both conditions must hold, the SNMP name on the group row and the name lo on
            // interface 1, before the lookup counts as finished.
            Assert.True(Pump(() => GroupRow(form)?.Description == DeviceName && Interface(form, 1)?.InterfaceName == "lo", 20000), "the device is not looked up");
        }

        /// <summary>
        /// Searches every data row, leaving out group headers, for the device's interface with this
        /// SNMP index. It returns null while that interface is not listed, which callers rely on
        /// with ?. inside Pump.
        /// </summary>
        private static NetworkInterfaceInfo Interface(ConfigurationForm form, int index) =>
            Field<UltraGrid>(form, "MonitorUltraGrid").Rows.GetAllNonGroupByRows().Select(r => r.ListObject as NetworkInterfaceInfo)
                .FirstOrDefault(n => n != null && n.DeviceIPAddress == Device && n.SnmpIndex == index);

        /// <summary>
        /// Top-level rows are the group headers. A header belongs to the device when its first
        /// child row has the device's address. Returns null when there is no such group.
        /// </summary>
        private static UltraGridRow GroupRow(ConfigurationForm form) =>
            Field<UltraGrid>(form, "MonitorUltraGrid").Rows.Cast<UltraGridRow>()
                .FirstOrDefault(r => r.IsGroupByRow && (r.ChildBands[0].Rows[0].ListObject as NetworkInterfaceInfo)?.DeviceIPAddress == Device);

        /// <summary>
        /// Makes the device's first interface row both active and selected. Remove and
        /// ChangeCredentials call this before pressing their buttons.
        /// </summary>
        private static void Select(ConfigurationForm form)
        {
            var grid = Field<UltraGrid>(form, "MonitorUltraGrid");
            var row = grid.Rows.GetAllNonGroupByRows().First(r => (r.ListObject as NetworkInterfaceInfo)?.DeviceIPAddress == Device);
            grid.ActiveRow = row;
            row.Selected = true;
        }

        /// <summary>Removes the device (when listed) with the Remove button, answering Yes.</summary>
        private static void Remove(ConfigurationForm form)
        {
            // Returns without doing anything when the device is not listed, so tests can call this
            // whatever state the shared form is in.
            if (GroupRow(form) == null)
                return;
            Select(form);
            // Dialogs clicks Yes in the confirmation box raised during the button click, and the
            // group row must be gone as soon as the click returns.
            using (new Dialogs(box => Dialogs.Click(box, "Yes"), form))
                Field<Button>(form, "RemoveButton").PerformClick();
            Assert.Null(GroupRow(form));
        }

        private static void ChangeCredentials(ConfigurationForm form, Action<Form> answer)
        {
            // answer fills in and closes the change dialog that the button opens.
            Select(form);
            using (new Dialogs(answer, form))
                Field<Button>(form, "ChangeCredentialsButton").PerformClick();
        }

        private static void Menu(Form form, string menu, string item)
        {
            // Matches menu texts without their & access-key marks, and the item text also without
            // a trailing ellipsis. Single throws when no item or more than one matches.
            var top = Find<MenuStrip>(form).Single().Items.Cast<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == menu);
            top.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.Replace("&", "").TrimEnd('.') == item).PerformClick();
        }

        // The credentials dialog of the credential manager: the device box, the version, the
        // community box or the v3 set.

        private static void Credentials(Form dialog, string host, string community)
        {
            // The credentials dialog has exactly one TextBox among its direct children, the device
            // box.
            dialog.Controls.OfType<TextBox>().Single().Text = host;
            Community(dialog, community);
        }

        private static void Community(Form dialog, string community)
        {
            // Choosing v2c must come first, so the community box is the one that applies when OK
            // is clicked.
            Find<RadioButton>(dialog).Single(r => r.Text == "SNMP v2c").Checked = true;
            Find<GroupBox>(dialog).Single(g => g.Text == "Community string").Controls.OfType<ComboBox>().Single().Text = community;
            Dialogs.Click(dialog, "OK");
        }

        private static void V3(Form dialog, string set, string user, string authPassword, string privPassword)
        {
            Find<RadioButton>(dialog).Single(r => r.Text == "SNMP v3").Checked = true;
            // Typing a set name into the credential set box names the stored v3 set that the
            // lookup will use.
            Find<GroupBox>(dialog).Single(g => g.Text == "SNMP v3 credential set").Controls.OfType<ComboBox>().Single().Text = set;
            Next(dialog, "User name:").Text = user;
            ((ComboBox)Next(dialog, "Authentication:")).SelectedIndex = 2;   // SHA1
            Next(dialog, "Auth. password:").Text = authPassword;
            ((ComboBox)Next(dialog, "Privacy:")).SelectedIndex = 1;          // AES
            Next(dialog, "Privacy password:").Text = privPassword;
            Dialogs.Click(dialog, "OK");
        }

        /// <summary>The field after the label of that text.</summary>
        private static Control Next(Form dialog, string label)
        {
            // Relies on each field coming right after its label in the parent's control order. For
            // example, if "User name:" is child 4 of its group box, child 5 is returned.
            var caption = Find<Label>(dialog).First(l => l.Text == label);
            return caption.Parent.Controls[caption.Parent.Controls.GetChildIndex(caption) + 1];
        }
    }
}
