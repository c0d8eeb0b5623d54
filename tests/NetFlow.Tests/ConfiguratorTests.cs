using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using NetFlowConfigurator;
using NetFlowConfigurator.Data;
using NetFlowConfigurator.UserInterface;
using NetFlowConfigurator.UserInterface.Views;
using Xunit;
using NfcApplication = NetFlowConfigurator.Application;
using WinApplication = System.Windows.Forms.Application;

namespace NetFlow.Tests
{
    /// <summary>
    /// 007, the NetFlow configurator wizard, behind the licence check: the real MainForm with its
    /// views and the program's Configurator&lt;SnmpNetToolsExecutor&gt;, against stubs/device.
    /// </summary>
    [Collection(DeviceCollection.Name)]
    public class ConfiguratorTests
    {
        private const string IfDescr = ".1.3.6.1.2.1.2.2.1.2";
        private const string Direction = ".1.3.6.1.4.1.9.9.387.1.1.1.1.1";
        private const string ExportVersion = ".1.3.6.1.4.1.9.9.387.1.2.1.1.1.0";
        private const string CollectorStatus = ".1.3.6.1.4.1.9.9.387.1.2.3.1.4";
        private readonly DeviceFixture _device;

        public ConfiguratorTests(DeviceFixture device)
        {
            _device = device;
        }

        private static IConfigurator Configurator => NfcApplication.Configurator;

        [Fact]
        public void CommandLinePrefillsTheCredentialsPageAndAsksForHelp()
        {
            Ui(() =>
            {
                using (var boxes = new MessageBoxes())
                {
                    Assert.True(Startup("/?"));
                    Assert.StartsWith("Usage: NetFlowConfigurator [/d host[:port]]", boxes.Last);
                }

                Assert.True(Startup("/d", DeviceFixture.Address, "/v2", "private"), "the licence check cancels the start");
                Assert.Equal(DeviceFixture.Address, Configurator.Device.IPAddress);
                using (var wizard = new Wizard())
                {
                    var page = wizard.Current;
                    Assert.Equal(Configurator.Device.Name, Find<ComboBox>(page, "ddlDevice").Text);
                    Assert.Equal("private", Find<ComboBox>(page, "ddlCommunityString").Text);
                    Assert.True(Find<RadioButton>(page, "snmp1RadioButton").Checked);
                    Assert.True(Find<Button>(page, "btnNext").Enabled);
                }

                Startup("/d", DeviceFixture.Address, "/v3", DeviceFixture.V3User, DeviceFixture.V3AuthPassword, "SHA1", "ctx",
                        DeviceFixture.V3PrivPassword, "AES");
                using (var wizard = new Wizard())
                {
                    var page = wizard.Current;
                    Assert.True(Find<RadioButton>(page, "snmp3RadioButton").Checked);
                    Assert.Equal(DeviceFixture.V3User, Find<TextBox>(page, "userNameBox").Text);
                    Assert.Equal(DeviceFixture.V3AuthPassword, Find<TextBox>(page, "txtAuthenticationPassword").Text);
                    Assert.Equal(DeviceFixture.V3PrivPassword, Find<TextBox>(page, "txtEncryptionPassword").Text);
                    Assert.Equal((int)AuthenticationMethod.SHA1, Find<ComboBox>(page, "ddlAuthenticationMethod").SelectedIndex);
                    Assert.Equal((int)EncryptionMethod.AES, Find<ComboBox>(page, "ddlEncryptionMethod").SelectedIndex);
                    Assert.True(Find<Button>(page, "btnNext").Enabled);
                }
            });
        }

        [Fact]
        public void CredentialsPageNeedsCommunityOrV3User()
        {
            Ui(() =>
            {
                Configurator.Device = new NetworkDevice(DeviceFixture.Address, new Snmp2Credentials(""));
                using (var wizard = new Wizard())
                {
                    var page = wizard.Current;
                    var next = Find<Button>(page, "btnNext");
                    var community = Find<ComboBox>(page, "ddlCommunityString");
                    Assert.False(next.Enabled);
                    community.Text = "public";
                    Assert.True(next.Enabled);
                    Assert.Equal("", Error(community));
                    community.Text = "";
                    Assert.False(next.Enabled);
                    Assert.Equal(NetFlowConfigurator.Properties.Resources.EmptyCommunityString, Error(community));

                    Find<RadioButton>(page, "snmp3RadioButton").Checked = true;
                    Find<ComboBox>(page, "ddlAuthenticationMethod").SelectedIndex = (int)AuthenticationMethod.SHA1;
                    Find<TextBox>(page, "txtAuthenticationPassword").Text = DeviceFixture.V3AuthPassword;
                    Assert.False(next.Enabled);
                    var user = Find<TextBox>(page, "userNameBox");
                    user.Text = DeviceFixture.V3User;
                    Assert.True(next.Enabled);
                    Assert.Equal("", Error(user));
                    user.Text = "";
                    Assert.False(next.Enabled);
                    Assert.Equal(NetFlowConfigurator.Properties.Resources.EmptyUserName, Error(user));
                    user.Text = DeviceFixture.V3User;
                    Find<ComboBox>(page, "ddlAuthenticationMethod").SelectedIndex = (int)AuthenticationMethod.None;
                    Assert.True(next.Enabled);
                }
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReadingTheDeviceShowsInterfacesCollectorsAndVersion(bool v3)
        {
            _device.ResetState();
            var names = Walk(IfDescr);
            var directions = Walk(Direction);
            Ui(() =>
            {
                Configurator.Device = new NetworkDevice(DeviceFixture.Address, v3 ? V3Credentials() : new Snmp2Credentials(DeviceFixture.ReadCommunity));
                using (var wizard = new Wizard())
                {
                    var page = wizard.Next<GeneralView>();
                    var rows = Find<DataGridView>(page, "gridInterfaces").Rows.Cast<DataGridViewRow>().ToList();
                    Assert.Equal(names.Values, rows.Select(r => (string)r.Cells["colInterface"].Value));
                    foreach (var row in rows)
                    {
                        int direction = int.Parse(directions[((NetworkInterface)row.Tag).Index.ToString()]);
                        Assert.Equal((direction & 1) != 0, (bool)row.Cells["colIngress"].Value);
                        Assert.Equal((direction & 2) != 0, (bool)row.Cells["colEgress"].Value);
                    }
                    Assert.Equal("192.0.2.10", Find<ComboBox>(page, "ddlCollector1").Text);
                    Assert.Equal("2055", Find<TextBox>(page, "txtPort1").Text);
                    Assert.Equal("", Find<ComboBox>(page, "ddlCollector2").Text);
                    Assert.Equal("12.4(15)T7", Configurator.Device.IOSVersion.ToString());
                    Assert.Equal("netflow-router", Configurator.Device.DeviceName);
                }
            });
        }

        [Fact]
        public void ApplyingEditsSetsTheDeviceAndTheSummaryListsEachChange()
        {
            _device.ResetState();
            string summary = null;
            Ui(() =>
            {
                Configurator.Device = new NetworkDevice(DeviceFixture.Address, new Snmp2Credentials(DeviceFixture.WriteCommunity));
                using (var wizard = new Wizard())
                {
                    var page = wizard.Next<GeneralView>();
                    Find<ComboBox>(page, "ddlCollector1").Text = "192.0.2.20";
                    Find<TextBox>(page, "txtPort1").Text = "9995";
                    Find<ComboBox>(page, "ddlCollector2").Text = "192.0.2.30";
                    Find<TextBox>(page, "txtPort2").Text = "2055";
                    var lo = Find<DataGridView>(page, "gridInterfaces").Rows.Cast<DataGridViewRow>()
                        .First(r => ((NetworkInterface)r.Tag).Index == 1);
                    lo.Cells["colEgress"].Value = false;
                    summary = Find<RichTextBox>(wizard.Next<SummaryView>(), "richTextBox1").Text;
                }
            });

            Assert.Contains("Setting NetFlow Export version. 5", summary);
            Assert.Contains("Host entry removed. 192.0.2.10:2055", summary);
            Assert.Contains("Host entry added. 192.0.2.20:9995", summary);
            Assert.Contains("Host entry added. 192.0.2.30:2055", summary);
            Assert.Contains("Disabling NetFlow. on lo", summary);
            Assert.DoesNotContain("Failed", summary);
            Assert.Equal("1", Get(Direction + ".1"));
            Assert.Equal("5", Get(ExportVersion));
            Assert.Equal(new[] { CollectorStatus + ".0.1.4.192.0.2.20.9995", CollectorStatus + ".0.1.4.192.0.2.30.2055" },
                         Walk(CollectorStatus).Keys.Select(k => CollectorStatus + "." + k).OrderBy(k => k));
        }

        [Fact]
        public void SecondDeviceIsReadAtItsOwnAddress()
        {
            _device.ResetState();
            int second = StartSecondDevice("127.0.0.2", 161, out string runDirectory);
            try
            {
                Ui(() =>
                {
                    Configurator.Device = new NetworkDevice(DeviceFixture.Address, new Snmp2Credentials(DeviceFixture.ReadCommunity));
                    using (var wizard = new Wizard())
                    {
                        var page = wizard.Next<GeneralView>();
                        Assert.Equal("192.0.2.10", Find<ComboBox>(page, "ddlCollector1").Text);
                        Find<Button>(page, "btnBack").PerformClick();
                        Assert.True(UiTest.Pump(() => wizard.Current is CredentialView, 10000), "Back does not return to the credentials page");
                        Find<ComboBox>(wizard.Current, "ddlDevice").Text = "127.0.0.2";

                        page = wizard.Next<GeneralView>();
                        Assert.Equal("second-router", Configurator.Device.DeviceName);
                        Assert.Equal("192.0.2.99", Find<ComboBox>(page, "ddlCollector1").Text);
                        Assert.Equal("9996", Find<TextBox>(page, "txtPort1").Text);
                        var lo = Find<DataGridView>(page, "gridInterfaces").Rows.Cast<DataGridViewRow>().First(r => ((NetworkInterface)r.Tag).Index == 1);
                        Assert.False((bool)lo.Cells["colIngress"].Value);
                        Assert.True((bool)lo.Cells["colEgress"].Value);
                    }
                });
            }
            finally
            {
                Stop(second, runDirectory);
            }
        }

        [Fact]
        public void DeviceThatDoesNotAnswerGivesTheErrorMessage()
        {
            Ui(() =>
            {
                // Nothing answers SNMP on port 1161 until a second device is started there.
                Startup("/d", DeviceFixture.Address + ":1161", "/v2", DeviceFixture.ReadCommunity);
                using (var wizard = new Wizard())
                using (var boxes = new MessageBoxes())
                {
                    Find<Button>(wizard.Current, "btnNext").PerformClick();
                    Assert.True(UiTest.Pump(() => boxes.Last != null && wizard.Current is CredentialView, 60000), "no error message within a minute");
                    Assert.StartsWith("Unable to complete the requested operation. An error occurred while opening a connection", boxes.Last);

                    int second = StartSecondDevice(DeviceFixture.Address, 1161, out string runDirectory);
                    try
                    {
                        wizard.Next<GeneralView>();
                        Assert.Equal("second-router", Configurator.Device.DeviceName);
                    }
                    finally
                    {
                        Stop(second, runDirectory);
                    }
                }
            });
        }

        [Fact]
        public void StartCommandLogsTheRefusedLicenceAndEnds()
        {
            StartCommand.AssertLogsTheRefusedLicenceAndEnds(typeof(MainForm).Assembly.Location);
        }

        // Helpers

        /// <summary>Runs the program's Startup handler with a command line; true when it cancels the start.</summary>
        private static bool Startup(params string[] args)
        {
            var handler = typeof(NfcApplication).GetMethod("Application_Startup", BindingFlags.Instance | BindingFlags.NonPublic);
            var e = (CancelEventArgs)Activator.CreateInstance(handler.GetParameters()[1].ParameterType, new ReadOnlyCollection<string>(args));
            handler.Invoke(NfcApplication.Instance, new object[] { null, e });
            return e.Cancel;
        }

        private static Snmp3Credentials V3Credentials()
        {
            return new Snmp3Credentials(DeviceFixture.V3User, "", AuthenticationMethod.SHA1, DeviceFixture.V3AuthPassword,
                                        EncryptionMethod.AES, DeviceFixture.V3PrivPassword);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The message the page's error provider shows beside the field.</summary>
        private static string Error(Control field)
        {
            Control view = field;
            while (!(view is BaseNavigableView))
                view = view.Parent;
            var provider = (ErrorProvider)typeof(BaseNavigableView).GetField("errorProvider1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            return provider.GetError(field);
        }

        /// <summary>Index (the OID after the column) to value, as snmpwalk reads them.</summary>
        private Dictionary<string, string> Walk(string oid)
        {
            var result = new Dictionary<string, string>();
            foreach (var line in _device.NetSnmp("snmpwalk", "-v2c -c public -Oq 127.0.0.1 " + oid).Split('\n'))
            {
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                if (parts[0].StartsWith(oid + "."))
                    result[parts[0].Substring(oid.Length + 1)] = parts.Length > 1 ? parts[1].Trim('"') : "";
            }
            return result;
        }

        private string Get(string oid)
        {
            return _device.NetSnmp("snmpget", "-v2c -c public -Oqv 127.0.0.1 " + oid).Trim('"');
        }

        /// <summary>
        /// A second device: snmpd with the stand-in's files on address:port, named second-router,
        /// exporting to 192.0.2.99:9996 from lo's egress only.
        /// </summary>
        private int StartSecondDevice(string address, int port, out string runDirectory)
        {
            runDirectory = Path.Combine(Path.GetTempPath(), "netflow-device2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(runDirectory, "persist"));
            File.WriteAllText(Path.Combine(runDirectory, "netflow-state.json"), File.ReadAllText(Path.Combine(_device.DeviceDirectory, "netflow.json"))
                .Replace("0.192.0.2.10.2055", "0.192.0.2.99.9996").Replace("\"1\": 3", "\"1\": 2"));
            var config = File.ReadAllLines(Path.Combine(_device.DeviceDirectory, "snmpd.conf"))
                .Where(l => !l.StartsWith("agentaddress") && !l.StartsWith("sysname"))
                .Concat(new[]
                {
                    "agentaddress udp:" + address + ":" + port,
                    "sysname second-router",
                    "pass .1.3.6.1.4.1.9.9.387 /usr/bin/python3 -S " + Path.Combine(_device.DeviceDirectory, "netflow_pass.py") + " "
                        + Path.Combine(runDirectory, "netflow-state.json")
                });
            File.WriteAllLines(Path.Combine(runDirectory, "snmpd.conf"), config);
            var info = new ProcessStartInfo("/usr/sbin/snmpd", "-f -C -Lf " + Path.Combine(runDirectory, "snmpd.log") + " -c " + Path.Combine(runDirectory, "snmpd.conf"))
            {
                UseShellExecute = false
            };
            info.EnvironmentVariables["SNMP_PERSISTENT_DIR"] = Path.Combine(runDirectory, "persist");
            info.EnvironmentVariables["MIBS"] = "";
            info.EnvironmentVariables["MIBDIRS"] = "/nonexistent";
            int pid;
            using (var process = Process.Start(info))
                pid = process.Id;
            for (int i = 0; i < 50; i++)
            {
                if (_device.NetSnmp("snmpget", "-v2c -c public -t 0.5 -r 0 -Oqv " + address + ":" + port + " .1.3.6.1.2.1.1.5.0").Contains("second-router"))
                    return pid;
                Thread.Sleep(200);
            }
            Stop(pid, runDirectory);
            throw new InvalidOperationException("the second device does not answer on " + address + ":" + port);
        }

        private void Stop(int pid, string runDirectory)
        {
            try
            {
                using (var process = Process.GetProcessById(pid))
                {
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
            catch (ArgumentException)
            {
            }
            Directory.Delete(runDirectory, true);
        }

        /// <summary>
        /// Runs the body on the tests' one UI thread (Mono's X11 back end takes one thread at a time),
        /// with a context of its own for the body, so the background worker's completion comes back
        /// to this thread.
        /// </summary>
        private static void Ui(Action body)
        {
            UiTest.Ui(() =>
            {
                var previous = SynchronizationContext.Current;
                var marshal = new Control();
                try
                {
                    marshal.CreateControl();
                    SynchronizationContext.SetSynchronizationContext(new UiContext(marshal));
                    body();
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                    marshal.Dispose();
                }
            });
        }

        /// <summary>Reads and closes each message box the program shows; other windows are left alone.</summary>
        private sealed class MessageBoxes : IDisposable
        {
            private readonly Dialogs _dialogs;

            public MessageBoxes()
            {
                _dialogs = new Dialogs(box =>
                {
                    string text = Dialogs.MessageText(box);
                    if (text != null)
                    {
                        Last = text;
                        box.Close();
                    }
                });
            }

            public string Last { get; private set; }

            public void Dispose()
            {
                _dialogs.Dispose();
            }
        }

        private sealed class UiContext : SynchronizationContext
        {
            private readonly Control _control;

            public UiContext(Control control)
            {
                _control = control;
            }

            public override void Post(SendOrPostCallback d, object state) => _control.BeginInvoke(d, state);
            public override void Send(SendOrPostCallback d, object state) => _control.Invoke(d, state);
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>The main form, shown, with its controller on the first page.</summary>
        private sealed class Wizard : IDisposable
        {
            public readonly MainForm Form = new MainForm();

            public Wizard()
            {
                Form.Show();
                Assert.True(UiTest.Pump(() => Current is CredentialView, 10000), "the credentials page is not shown");
            }

            /// <summary>The page the controller shows.</summary>
            public Control Current
            {
                get { return Form.Controls.Find("ctlPlaceHolder", true).Single().Controls.Cast<Control>().FirstOrDefault(c => c.Visible); }
            }

            /// <summary>Clicks the page's Next and waits for the page T (reading the device runs in the background).</summary>
            public T Next<T>() where T : Control
            {
                Find<Button>(Current, "btnNext").PerformClick();
                Assert.True(UiTest.Pump(() => Current is T, 60000), typeof(T).Name + " is not shown; the page is " + Current);
                return (T)Current;
            }

            public void Dispose()
            {
                Form.Dispose();
            }
        }
    }
}
