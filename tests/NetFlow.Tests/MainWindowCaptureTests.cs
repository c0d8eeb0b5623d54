using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlowRealtime.UI;
using ValteMex.NetFlowRealtime.UI.Forms;
using Xunit;

using static NetFlow.Tests.UiTest;

namespace NetFlow.Tests
{
    /// <summary>
    /// 006 main window (ConfigurationForm): choosing the capture file and starting
    /// the capture of the selected interface, the start with device/interface/credentials on the
    /// command line, and the Tools/Edit/File menus. The form is the program's singleton on the one
    /// UI thread of the 006 tests.
    /// </summary>
    public class MainWindowCaptureTests
    {
        [Fact]
        public void StartAnalysisMakesTheCaptureFileFromTheTemplateAndOpensACapturingTrafficWindow()
        {
            // Each test works in its own temporary folder with a fresh GUID in its name, and
            // deletes it once the UI body has returned.
            string folder = TempFolder();
            Ui(() =>
            {
                var form = Shown();
                // The exporter's source address and input interface pick the grid row. Yes answers
                // every message box, so the stop and overwrite questions let the capture go on.
                using (var exporter = new Exporter("127.0.0.3", 4))
                using (var boxes = new MessageBoxes(DialogResult.Yes))
                {
                    // Sends returns only after the grid shows the NetFlow image on this
                    // interface's row, so Select below finds a row that is marked as sending.
                    exporter.Sends();
                    Select(form, "127.0.0.3", 4);

                    // Browse: the save dialog names the file and adds the capture extension.
                    boxes.OnDialog = dialog => SaveAs(dialog, Path.Combine(folder, "capture"));
                    Press("OpenButton", form);
                    string path = Path.Combine(folder, "capture.mdb");
                    // The box receives the chosen name with ".mdb" appended.
                    Assert.Equal(path, form.FileInput);

                    // Start: the extension is fixed, the template copied with the service ports,
                    // the traffic window opens and the flows of interface 4 go into the file.
                    form.FileInput = Path.Combine(folder, "capture");
                    // TrafficForms is a static list shared by every test, so the count taken
                    // before the click is what reveals the window this start adds.
                    int before = TrafficForm.TrafficForms.Count;
                    Press("StartAnalysisButton", form);
                    // If no window appears, the last message box text goes into the failure
                    // message, since a refusal would show up there.
                    Assert.True(Pump(() => TrafficForm.TrafficForms.Count > before, 10000), "no traffic window; " + boxes.Last);
                    var traffic = TrafficForm.TrafficForms.Last();
                    Assert.Equal(path, form.FileInput);
                    // A running capture hides the main window and puts the capture file at the top
                    // of the recent list.
                    Assert.False(form.Visible);
                    Assert.Equal(path, NetFlowApplication.RecentFileList.First());
                    // The store is disposed in finally so the capture file is released before the
                    // folder is deleted at the end.
                    var store = new AccessNetFlowDataStore(path);
                    try
                    {
                        // The template copy holds one ServicePorts row for each entry of the port
                        // registry.
                        Assert.Equal(NetFlowApplication.PortRegistry.Data.Count, store.ExecuteScalar<int>("SELECT COUNT(*) FROM ServicePorts"));
                        // Each poll sends one more flow and then counts FlowStats again, so the
                        // wait does not depend on datagrams sent before the capture began writing.
                        Assert.True(Pump(() => { exporter.Send(); return store.ExecuteScalar<int>("SELECT COUNT(*) FROM FlowStats") > 0; }, 15000), "nothing captured");
                    }
                    finally
                    {
                        ((IDisposable)store).Dispose();
                    }

                    // Closing the capturing window asks, stops and brings the main window back.
                    traffic.Close();
                    // Waiting for both conditions makes sure the capture has stopped and the main
                    // window is shown again.
                    Assert.True(Pump(() => form.Visible && !form.CaptureInProgress, 10000));
                    Assert.Contains("capture", boxes.Last, StringComparison.OrdinalIgnoreCase);

                    // File › Recent lists the capture; choosing it opens it in a traffic window.
                    RecentItem(form, "capture.mdb").PerformClick();
                    // The capture window is already closed, so opening the recent file brings the
                    // count back to one more than before, and the main window hides again.
                    Assert.True(Pump(() => TrafficForm.TrafficForms.Count == before + 1 && !form.Visible, 10000), "the recent file did not open; " + boxes.Last);
                    TrafficForm.TrafficForms.Last().Close();
                    Assert.True(Pump(() => form.Visible, 10000));
                }
            });
            // The delete runs after Ui has returned, once the store and the traffic windows no
            // longer use the files.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StartAnalysisRefusesWithoutInterfaceWithAnInvalidPathAndWithoutNetFlow()
        {
            string folder = TempFolder();
            Ui(() =>
            {
                var form = Shown();
                using (var exporter = new Exporter("127.0.0.4", 5))
                using (var boxes = new MessageBoxes(DialogResult.OK))
                {
                    exporter.Sends();
                    // start clears Last, presses Start, waits for a message, then checks that no
                    // traffic window was added and the form is still enabled. It returns the
                    // message text so each case can look for its own keyword.
                    Func<string> start = () =>
                    {
                        boxes.Last = null;
                        int before = TrafficForm.TrafficForms.Count;
                        Press("StartAnalysisButton", form);
                        Assert.True(Pump(() => boxes.Last != null, 5000), "no message");
                        Assert.Equal(before, TrafficForm.TrafficForms.Count);
                        Assert.True(form.Enabled);
                        return boxes.Last;
                    };
                    form.FileInput = Path.Combine(folder, "refused");
                    // With no grid row selected, the refusal names the interface.
                    Grid(form).ClearSelection();
                    Assert.Contains("interface", start(), StringComparison.OrdinalIgnoreCase);

                    Select(form, "127.0.0.4", 5);
                    // A bare name with no folder is refused with a message about the path.
                    form.FileInput = "capture";
                    Assert.Contains("path", start(), StringComparison.OrdinalIgnoreCase);

                    // An interface of the device whose flows have not been seen.
                    form.FileInput = Path.Combine(folder, "refused");
                    object timeout = Settings()["NetFlowTimeout"];
                    // A timeout of zero, followed by a 1.1 s sleep, means the flows sent earlier
                    // no longer count as seen, so Start refuses with a NetFlow message. The stored
                    // timeout is put back in finally so later tests see it unchanged.
                    Settings()["NetFlowTimeout"] = 0;
                    try
                    {
                        Thread.Sleep(1100);
                        Assert.Contains("NetFlow", start());
                    }
                    finally
                    {
                        Settings()["NetFlowTimeout"] = timeout;
                    }
                    // None of the three refusals creates the capture file.
                    Assert.False(File.Exists(Path.Combine(folder, "refused.mdb")));
                }
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ToolsMenuStartsTheToolsWithTheSelectedDeviceAndOpensMappingsHelpAboutAndTheEditCommandsWork()
        {
            string log = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N") + ".txt");
            var made = StandIns("Ping", "TraceRoute", "PortScanner", "Cisco-Config-Viewer");
            Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", log);
            try
            {
                Ui(() =>
                {
                    var form = Shown();
                    using (var exporter = new Exporter("127.0.0.6", 2))
                    using (var boxes = new MessageBoxes(DialogResult.OK))
                    {
                        exporter.Sends();
                        Select(form, "127.0.0.6", 2);
                        var expected = new List<string>();
                        // Each entry holds the menu key, then the line the log should get: the exe
                        // name followed by the arguments, all separated by '|'.
                        foreach (var tool in new[] { "Ping|Ping.exe|127.0.0.6", "Traceroute|TraceRoute.exe|127.0.0.6",
                                                     "Port Scanner|PortScanner.exe|/127.0.0.6|/127.0.0.6", "Cisco Config Viewer|Cisco-Config-Viewer.exe|/127.0.0.6|/private" })
                        {
                            int bar = tool.IndexOf('|');
                            expected.Add(tool.Substring(bar + 1));
                            Menu(form, tool.Substring(0, bar)).PerformClick();
                            // Waiting until the log has one line per tool clicked so far finishes
                            // each start before the next click, so the order of the log matches
                            // expected.
                            Assert.True(Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == expected.Count, 20000), tool + " did not start; " + boxes.Last);
                        }
                        Assert.Equal(expected, File.ReadAllLines(log));

                        Form opened = null;
                        // Both items open modal dialogs. OnDialog records the dialog and cancels
                        // it, and is set again for each key because MessageBoxes clears it after a
                        // single use.
                        foreach (var key in new[] { "Application Mappings", "About" })
                        {
                            boxes.OnDialog = dialog => { opened = dialog; dialog.DialogResult = DialogResult.Cancel; };
                            Menu(form, key).PerformClick();
                            Assert.True(Pump(() => opened != null, 5000), key + " did not open");
                            Assert.Equal(key == "About" ? typeof(AboutSWLauncher) : typeof(ApplicationMappingForm), opened.GetType());
                            opened = null;
                        }
                        // Content shows a message box, and its text must contain this fixed
                        // string.
                        Menu(form, "Content").PerformClick();
                        Assert.Contains("ToolsetPHCiscoSpecificToolsNetFlowRealtime", boxes.Last);

                        // Edit: copy, cut and paste in the file box and the port box.
                        var file = (TextBox)Control("fileInput", form);
                        file.Focus();
                        file.SelectAll();
                        string text = file.Text;
                        Menu(form, "Copy").PerformClick();
                        Assert.Equal(text, Clipboard.GetText());
                        Menu(form, "Cut").PerformClick();
                        // Cut empties the box and leaves the text on the clipboard, so Paste
                        // restores it.
                        Assert.Equal("", file.Text);
                        Menu(form, "Paste").PerformClick();
                        Assert.Equal(text, file.Text);
                        // Copy with nothing selected leaves the clipboard as it is.
                        file.Select(0, 0);
                        Menu(form, "Copy").PerformClick();
                        Assert.Equal(text, Clipboard.GetText());
                        // The port control holds exactly one inner TextBox; copying its selected
                        // text gives the selected port number.
                        var port = Control("PortNumericUpDown", form);
                        port.Focus();
                        Find<TextBox>(port).Single().SelectAll();
                        Menu(form, "Copy").PerformClick();
                        Assert.Equal(form.SelectedPort.ToString(), Clipboard.GetText());

                        // A recent file that is gone is dropped from the list when the user agrees.
                        string gone = Path.Combine(Path.GetTempPath(), "gone-" + Guid.NewGuid().ToString("N") + ".mdb");
                        NetFlowApplication.RecentFileList.Add(gone);
                        // Answering Yes agrees to dropping the missing file, and the question
                        // names its full path.
                        boxes.Answer = DialogResult.Yes;
                        RecentItem(form, Path.GetFileName(gone)).PerformClick();
                        Assert.Contains(gone, boxes.Last);
                        Assert.False(NetFlowApplication.RecentFileList.ContainsPath(gone));
                    }
                });
            }
            finally
            {
                // Cleanup runs even when the UI body fails, so the variable and the tool copies
                // never outlive the test.
                Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", null);
                File.Delete(log);
                made.ForEach(File.Delete);
            }
        }

        /// <summary>
        /// Tools › NetFlow Configurator starts 007 through 002 beside the program: here in a second
        /// domain whose folder holds the program's assemblies and the tool stand-in named as 007's exe.
        /// 007's own parser then reads the device and its v1, v2c or v3 credentials from that command line.
        /// </summary>
        [Fact]
        public void NetFlowConfiguratorGetsTheDeviceAndItsCredentials()
        {
            // Every dll and the program exe are copied into a fresh folder, which becomes the
            // second domain's base, so the program runs from there.
            string tests = AppDomain.CurrentDomain.BaseDirectory;
            string folder = TempFolder();
            foreach (string file in Directory.GetFiles(tests, "*.dll").Concat(new[] { Path.Combine(tests, "NetFlowRealtime.exe") }))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.Copy(Path.Combine(tests, "ToolStandIn.exe"), Path.Combine(folder, "NetFlowConfigurator.exe"));
            string log = Path.Combine(folder, "received.txt");
            Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", log);
            var domain = AppDomain.CreateDomain("configurator", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // ConfiguratorRunner derives from MarshalByRefObject, so this returns a proxy and
                // Launch runs inside the second domain.
                var runner = (ConfiguratorRunner)domain.CreateInstanceAndUnwrap(typeof(ConfiguratorRunner).Assembly.FullName, typeof(ConfiguratorRunner).FullName);
                // received waits until the log has the given number of lines, then splits the last
                // line at '|' and drops its first field, the exe name, which leaves only the
                // arguments.
                Func<int, string[]> received = lines =>
                {
                    Assert.True(Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == lines, 20000), "007 was not started");
                    return File.ReadAllLines(log).Last().Split('|').Skip(1).ToArray();
                };
                runner.Launch(1, null);
                var args = received(1);
                // Version 1 credentials reach the configurator as "/v2" with the community string.
                Assert.Equal(new[] { "/d", "127.0.0.1", "/v2", "public" }, args);
                Assert.Equal("public", ((NetFlowConfigurator.Data.Snmp2Credentials)NetFlowConfigurator.ApplicationParameters.Parse(args).Credentials).CommunityString);
                runner.Launch(2, null);
                // Version 2 credentials give exactly the same arguments as version 1.
                Assert.Equal(args, received(2));
                runner.Launch(3, "DES");
                args = received(3);
                var v3 = (NetFlowConfigurator.Data.Snmp3Credentials)NetFlowConfigurator.ApplicationParameters.Parse(args).Credentials;
                // The parser reads the v3 user, context, authentication password and privacy
                // password back unchanged from the launched command line.
                Assert.Equal(new[] { "netflowv3", "ctx", "netflowauth", "netflowpriv" }, new[] { v3.UserName, v3.Context, v3.AuthenticationPassword, v3.EncryptionPassword });
                Assert.Equal(NetFlowConfigurator.AuthenticationMethod.SHA1, v3.AuthenticationMethod);
                Assert.Equal(NetFlowConfigurator.EncryptionMethod.DES, v3.EncryptionMethod);
                runner.Launch(3, "AES");
                Assert.Equal(NetFlowConfigurator.EncryptionMethod.AES, ((NetFlowConfigurator.Data.Snmp3Credentials)NetFlowConfigurator.ApplicationParameters.Parse(received(4)).Credentials).EncryptionMethod);

                // Without a device (the waiting dialog's button before any device): 007 opens empty.
                runner.Launch(0, null);
                // This is the fifth launch (versions 1, 2, 3 with DES, 3 with AES, then none), and
                // its line holds no arguments.
                Assert.Empty(received(5));
            }
            finally
            {
                // The domain is unloaded before the variable is cleared and the copied folder is
                // deleted.
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("TOOL_STANDIN_LOG", null);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Runs in the second domain through a proxy; it builds the device the Tools menu would
        /// hand over and calls ToolLauncher.Execute with it.
        /// </summary>
        public sealed class ConfiguratorRunner : MarshalByRefObject
        {
            /// <summary>Launches the configurator as the Tools menu does for 127.0.0.1 with credentials of the version (0: no device).</summary>
            public void Launch(int version, string privacy)
            {
                ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.NetworkDevice device = null;
                // Version 0 or less passes no device. Version 1 and version 2 set a community
                // string, and any higher version sets v3 credentials with SHA1 and the privacy
                // type parsed by name, so "AES" gives the AES member. Enum.Parse throws on null,
                // so v3 needs a privacy name.
                if (version > 0)
                {
                    device = new ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.NetworkDevice("device", "127.0.0.1", new VendorInfo());
                    if (version == 1)
                        device.Credentials = new ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.SNMPCredentialsV1("public");
                    else if (version == 2)
                        device.Credentials = new ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.SNMPCredentialsV2("public");
                    else
                        device.Credentials = new ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.SNMPCredentialsV3
                        {
                            UserName = "netflowv3", ContextName = "ctx", AuthenticationPassword = "netflowauth", AuthenticationType = TrafficMonitor.AuthenticationTypes.SHA1,
                            PrivacyPassword = "netflowpriv", PrivacyType = (TrafficMonitor.PrivacyTypes)Enum.Parse(typeof(TrafficMonitor.PrivacyTypes), privacy)
                        };
                }
                ToolLauncher.Execute(typeof(ToolLauncher.NetflowConfigurator), "NetFlow Configurator", device);
            }
        }

        /// <summary>
        /// File › Exit saves the settings and the devices, and the next start shows them. Each start
        /// is a domain of its own (the main window is a singleton), with the user settings in a
        /// folder of the test.
        /// </summary>
        [Fact]
        public void ExitSavesTheSettingsAndDevicesAndTheNextStartHasThem()
        {
            string folder = TempFolder();
            try
            {
                string file = Path.Combine(folder, "kept.mdb");
                // The first start reads its window before setting anything, so first[0] is the
                // box's startup value. In an empty settings folder that value must equal the
                // default capture path in first[1].
                string[] first = Start(null, folder, runner => runner.Run(file, "127.0.0.8"));
                Assert.Equal(first[1], first[0]);
                // A second domain with the same settings folder must show the saved file in the
                // box (next[0]) and at the top of the recent list (next[2]), with the exporting
                // device among the grid rows from next[3] on.
                string[] next = Start(null, folder, runner => runner.Run(null, null));
                Assert.Equal(file, next[0]);
                Assert.Equal(file, next[2]);
                Assert.Contains("127.0.0.8", next.Skip(3));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Without the port list (services.xml) beside the program, a capture starts without service names.</summary>
        [Fact]
        public void WithoutAPortListTheCaptureStartsWithoutServiceNames()
        {
            string tests = AppDomain.CurrentDomain.BaseDirectory;
            string folder = TempFolder();
            try
            {
                // Only the dlls, the .cfg files, the program exe and netflow.mdb are copied, so
                // services.xml is not in the new program folder.
                foreach (string file in Directory.GetFiles(tests, "*.dll").Concat(Directory.GetFiles(tests, "*.cfg")).Concat(new[] { "NetFlowRealtime.exe", "netflow.mdb" }.Select(f => Path.Combine(tests, f))))
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                string capture = Path.Combine(folder, "noports.mdb");
                // The temporary folder serves as both the program folder and the settings folder.
                Start(folder, folder, runner => runner.CaptureWithoutPortList(capture));
                var store = new AccessNetFlowDataStore(capture);
                try
                {
                    // With no port registry, the template copy gets no ServicePorts rows.
                    Assert.Equal(0, store.ExecuteScalar<int>("SELECT COUNT(*) FROM ServicePorts"));
                }
                finally
                {
                    ((IDisposable)store).Dispose();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A start of the program from its folder (null: the tests' folder) in a domain of its own, with the user settings below the folder given.</summary>
        private static T Start<T>(string program, string settings, Func<StartRunner, T> body)
        {
            // The current XDG values are saved first, because the finally block puts them back;
            // setting null removes a variable that was unset before.
            string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME"), config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The user settings are looked up below these two folders, so each start gets its own
            // settings under the folder given.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(settings, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(settings, "config"));
            // The new domain uses the tests' configuration file, and as its base either the
            // program folder given or the tests' folder.
            var setup = new AppDomainSetup { ApplicationBase = program ?? AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            var domain = AppDomain.CreateDomain("start", null, setup);
            try
            {
                // The body's result is returned before finally unloads the domain, so it has to be
                // a value that can cross domains, such as the string arrays of Run.
                return body((StartRunner)domain.CreateInstanceAndUnwrap(typeof(StartRunner).Assembly.FullName, typeof(StartRunner).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }

        /// <summary>
        /// Runs in a start domain through a proxy; each method shows that domain's own singleton
        /// window on a UI thread created by OnUiThread.
        /// </summary>
        public sealed class StartRunner : MarshalByRefObject
        {
            /// <summary>
            /// Shows the main window and returns its file box, the default capture path and the
            /// devices of its grid; with a file, a device then exports NetFlow, the file is put in
            /// the box and File › Exit closes the window.
            /// </summary>
            public string[] Run(string file, string device)
            {
                string[] result = null;
                OnUiThread(() =>
                {
                        var form = Shown();
                        // The result is read before anything changes: [0] the file box, [1] the
                        // default capture path, [2] the first recent file or null, then one device
                        // address for each grid row.
                        result = new[] { form.FileInput, FileHelper.DefaultCaptureFilePath, NetFlowApplication.RecentFileList.FirstOrDefault() }.Concat(
                            Grid(form).Rows.Cast<DataGridViewRow>().Select(r => ((TrafficMonitor.NetworkInterfaceInfo)r.DataBoundItem).DeviceIPAddress)).ToArray();
                        if (file != null)
                        {
                            using (var exporter = new Exporter(device, 3))
                                exporter.Sends();
                            form.FileInput = file;
                            NetFlowApplication.RecentFileList.Add(file);
                            Menu(form, "Exit").PerformClick();
                            // Exit disposes the window rather than only hiding it.
                            Assert.True(form.IsDisposed);
                            // With its main window closed the application shuts down.
                            typeof(Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase).GetMethod("OnShutdown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(NetFlowApplication.Instance, null);
                        }
                });
                return result;
            }

            /// <summary>Opens Application Mappings, then captures the flows of a device's interface into the file.</summary>
            public bool CaptureWithoutPortList(string file)
            {
                OnUiThread(() =>
                {
                    var form = Shown();
                    // This domain's program folder has no services.xml, so no port registry is
                    // loaded.
                    Assert.Null(NetFlowApplication.PortRegistry);
                    using (var exporter = new Exporter("127.0.0.9", 2))
                    using (var boxes = new MessageBoxes(DialogResult.Yes))
                    {
                        exporter.Sends();
                        Select(form, "127.0.0.9", 2);
                        Menu(form, "Application Mappings").PerformClick();
                        form.FileInput = file;
                        Press("StartAnalysisButton", form);
                        // Traffic windows are static per domain, and this domain has opened none
                        // before, so exactly one means this capture's window.
                        Assert.True(Pump(() => TrafficForm.TrafficForms.Count == 1, 10000), "no traffic window; " + boxes.Last);
                        TrafficForm.TrafficForms[0].Close();
                        Assert.True(Pump(() => form.Visible, 10000));
                        Menu(form, "Exit").PerformClick();
                    }
                });
                return true;
            }

            /// <summary>Runs the body on a UI thread of this domain, the receiver on a free port.</summary>
            private static void OnUiThread(Action body)
            {
                // failure carries an exception from the UI thread back to the calling thread.
                Exception failure = null;
                var thread = new Thread(() =>
                {
                    try
                    {
                        // A free UDP port is set before body, so the window that body shows
                        // listens on a port of its own and not on the port used by the tests' own
                        // receiver.
                        Settings().NetFlowPort = (ushort)NetFlowDatagrams.FreeUdpPort();
                        body();
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                });
                // Windows Forms windows, dialogs and the clipboard need a single-threaded
                // apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // A start that does not finish within one minute fails with a timeout instead of
                // blocking the test run.
                if (!thread.Join(TimeSpan.FromMinutes(1)))
                    throw new TimeoutException("the start hangs");
                if (failure != null)
                    throw new Exception(failure.ToString());
            }
        }

        // Helpers

        private static ValteMex.NetFlowRealtime.UI.Properties.Settings Settings()
        {
            // The shared settings instance of the current domain, read and written by both the
            // tests and the program.
            return ValteMex.NetFlowRealtime.UI.Properties.Settings.Default;
        }

        /// <summary>Copies of the tool stand-in under the tool names beside the program, where missing; returns those made.</summary>
        private static List<string> StandIns(params string[] names)
        {
            var made = new List<string>();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string name in names)
            {
                // A tool counts as present when an exe with its name already sits beside the
                // tests.
                string exe = Path.Combine(folder, name + ".exe");
                if (!File.Exists(exe))
                {
                    File.Copy(Path.Combine(folder, "ToolStandIn.exe"), exe);
                    made.Add(exe);
                }
            }
            return made;
        }

        /// <summary>The item of File › Recent with this caption, as the menu lists it when it opens.</summary>
        private static ToolStripMenuItem RecentItem(ConfigurationForm form, string caption)
        {
            // Showing the File and then the Recent drop-down builds the recent items as opening
            // the menu does; File is hidden again before the item is returned.
            var file = Menu(form, "File");
            file.ShowDropDown();
            var recent = Menu(form, "Recent");
            recent.ShowDropDown();
            var item = recent.DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(i => i.Text == caption);
            file.HideDropDown();
            Assert.True(item != null, caption + " is not in File › Recent");
            return item;
        }

        /// <summary>The main menu's item of the tool with this key.</summary>
        private static ToolStripMenuItem Menu(ConfigurationForm form, string key)
        {
            Func<ToolStripItemCollection, ToolStripMenuItem> find = null;
            // Depth-first search that matches an item by the Key of the toolbar tool stored in its
            // Tag, descending into drop-downs when the item does not match. Since Select is lazy,
            // FirstOrDefault stops at the first match, so "Recent" is found below "File".
            find = items => items.OfType<ToolStripMenuItem>().Select(i => ((Infragistics.Win.UltraWinToolbars.ToolBase)i.Tag)?.Key == key ? i : find(i.DropDownItems)).FirstOrDefault(i => i != null);
            // Single requires the form to contain exactly one MenuStrip.
            return find(Find<MenuStrip>(form).Single().Items);
        }

        private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mainwindow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The main window, shown (its receiver listening on the port box's port).</summary>
        private static ConfigurationForm Shown()
        {
            // The window is the program's singleton; showing it again while it is visible leaves
            // it as it is.
            var form = ConfigurationForm.Instance;
            form.Show();
            Assert.True(Pump(() => form.Visible, 10000));
            return form;
        }

        private static Control Control(string name, Control parent)
        {
            // Single throws unless exactly one control with this name exists anywhere below the
            // parent.
            return parent.Controls.Find(name, true).Single();
        }

        private static void Press(string name, Control parent)
        {
            ((IButtonControl)Control(name, parent)).PerformClick();
        }

        private static DataGridView Grid(ConfigurationForm form)
        {
            // The main grid, found by its control name and used as a DataGridView.
            return (DataGridView)Control("MonitorUltraGrid", form);
        }

        /// <summary>Selects the grid row of the device's interface alone (waiting for it).</summary>
        internal static void Select(ConfigurationForm form, string device, int snmpIndex)
        {
            var grid = Grid(form);
            // row looks the matching row up again on every call instead of keeping the first
            // result.
            Func<DataGridViewRow> row = () => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r =>
            {
                var nic = r.DataBoundItem as TrafficMonitor.NetworkInterfaceInfo;
                return nic != null && nic.DeviceIPAddress == device && nic.SnmpIndex == snmpIndex;
            });
            Assert.True(Pump(() => row() != null, 15000), "the interface is not listed");
            // Setting CurrentCell selects that cell, and it has to be a visible cell, so the
            // selection is cleared before and after, which leaves just the row selected.
            grid.ClearSelection();
            grid.CurrentCell = row().Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            grid.ClearSelection();
            row().Selected = true;
        }

        /// <summary>Fills the name box of Mono's file dialog and presses its Save button.</summary>
        private static void SaveAs(Form dialog, string path)
        {
            // The name box is the combo box with DropDown style; the Save button is matched with
            // its '&' mnemonic removed.
            var name = Find<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = path;
            Find<Button>(dialog).First(b => b.Text.Replace("&", "") == "Save").PerformClick();
        }

        /// <summary>A device exporting NetFlow v5 from its address (127.0.0.x) for one input interface.</summary>
        internal sealed class Exporter : IDisposable
        {
            private readonly UdpClient _client;
            private readonly int _input;

            public Exporter(string address, int input)
            {
                // Port 0 lets the system choose a free port; the source address is what the
                // receiver sees as the device.
                _client = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 0));
                _input = input;
            }

            public void Send()
            {
                // One v5 datagram holding one flow whose input interface is this exporter's.
                byte[] datagram = NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.1", 1234, "192.0.2.2", 80, 6, _input, 3, 5000));
                // The destination port is read from the window on every send, so it follows any
                // change to the port box.
                _client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, ConfigurationForm.Instance.SelectedPort));
            }

            /// <summary>Sends until the main window marks the interface as sending NetFlow.</summary>
            public void Sends()
            {
                // The address the socket is bound to is the one the grid row must show as its
                // device.
                var address = ((IPEndPoint)_client.Client.LocalEndPoint).Address.ToString();
                var grid = Grid(ConfigurationForm.Instance);
                Assert.True(Pump(() =>
                {
                    Send();
                    // The short pause between sends keeps the wait from flooding the receiver
                    // while the grid updates.
                    Thread.Sleep(50);
                    return grid.Rows.Cast<DataGridViewRow>().Any(r =>
                    {
                        var nic = r.DataBoundItem as TrafficMonitor.NetworkInterfaceInfo;
                        // A cell holding an image is the row's NetFlow mark.
                        return nic != null && nic.DeviceIPAddress == address && nic.SnmpIndex == _input && r.Cells.Cast<DataGridViewCell>().Any(c => c.Value is System.Drawing.Image);
                    });
                }, 15000), "the interface does not show NetFlow");
            }

            public void Dispose()
            {
                _client.Close();
            }
        }

        /// <summary>Answers each message box the program shows and hands the next other dialog to OnDialog.</summary>
        private sealed class MessageBoxes : IDisposable
        {
            private readonly Dialogs _dialogs;

            public MessageBoxes(DialogResult answer)
            {
                Answer = answer;
                // Dialogs calls back for each dialog that opens. MessageText returns text only for
                // message boxes, and those are recorded and given Answer as read at that moment,
                // so changing Answer affects later boxes.
                _dialogs = new Dialogs(dialog =>
                {
                    string text = Dialogs.MessageText(dialog);
                    if (text != null)
                    {
                        Last = text;
                        dialog.DialogResult = Answer;
                    }
                    else if (dialog.Modal && OnDialog != null)
                    {
                        // OnDialog is cleared before it is called, so it handles one dialog only
                        // and the handler may set a new one.
                        var handle = OnDialog;
                        OnDialog = null;
                        handle(dialog);
                    }
                });
            }

            public DialogResult Answer { get; set; }
            public string Last { get; set; }
            public Action<Form> OnDialog { get; set; }

            public void Dispose()
            {
                _dialogs.Dispose();
            }
        }
    }

    /// <summary>
    /// 006 started with a device, interface and credentials, against the device
    /// stand-in (snmpd on 127.0.0.1, ifIndex 1 is lo): the command line is parsed and handed to the
    /// running main window as the application does for a further start of its single instance.
    /// </summary>
    [Collection(DeviceCollection.Name)]
    public class MainWindowStartupTests
    {
        /// <summary>
        /// Taking the DeviceFixture makes xUnit set up the collection's shared device before this
        /// test runs.
        /// </summary>
        public MainWindowStartupTests(DeviceFixture device)
        {
        }

        [Fact]
        public void StartWithDeviceInterfaceAndCredentialsWaitsForItsFlowsCapturesAndASecondStartSwitches()
        {
            string folder = Path.Combine(Path.GetTempPath(), "startup-" + Guid.NewGuid().ToString("N"));
            var app = NetFlowApplication.Instance;
            Ui(() =>
            {
                var form = ConfigurationForm.Instance;
                form.Show();
                Assert.True(Pump(() => form.Visible, 10000));
                form.FileInput = Path.Combine(folder, "startup");
                using (var other = new MainWindowCaptureTests.Exporter("127.0.0.7", 9))
                using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    // While the waiting dialog shows, the device exports flows of interface 1; a
                    // question (stop the running capture, overwrite the file) is answered Yes.
                    int waited = 0;
                    var questions = new List<string>();
                    // Message boxes are recorded and answered Yes. Each ConfigurationEvalDialog
                    // that opens counts as a wait and sends one flow of interface 1 from the
                    // device socket to the window's port, which lets the wait end.
                    var dialogs = new Dialogs(open =>
                    {
                        string text = Dialogs.MessageText(open);
                        if (text != null)
                        {
                            questions.Add(text);
                            open.DialogResult = DialogResult.Yes;
                        }
                        else if (open is ConfigurationEvalDialog)
                        {
                            waited++;
                            byte[] datagram = NetFlowDatagrams.V5(NetFlowDatagrams.Flow("192.0.2.1", 1234, "192.0.2.2", 80, 6, 1, 3, 5000));
                            device.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, form.SelectedPort));
                        }
                    });
                    try
                    {
                        // The user had selected another interface that sends NetFlow.
                        other.Sends();
                        MainWindowCaptureTests.Select(form, "127.0.0.7", 9);
                        int before = TrafficForm.TrafficForms.Count;
                        // The arguments reach the running window just as a second start of the
                        // program would pass them, naming interface 1 and v2 credentials.
                        Start(app, "/d", "127.0.0.1", "/i", "1", "/v2", "public");
                        // The capture starts once the waiting ends (from the waiting thread, through the message loop).
                        Assert.True(waited > 0, "no waiting dialog");
                        Assert.True(Pump(() => TrafficForm.TrafficForms.Count == before + 1, 10000), string.Join("; ", questions));
                        Assert.True(form.CaptureInProgress);
                        var first = TrafficForm.TrafficForms.Last();
                        var added = Devices(form)["127.0.0.1"];
                        Assert.Equal("public", ((ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.SNMPCredentialsV2)added.Credentials).CommunityString);
                        Assert.Equal("lo", added.Interfaces[1].InterfaceName);

                        // A further start with v3 credentials asks to stop the capture, then waits
                        // and captures again with the new credentials.
                        waited = 0;
                        // After "/v3" come the user name, authentication password and type, and
                        // privacy password and type, in the positions the command-line parser
                        // reads them from.
                        Start(app, "/d", "127.0.0.1", "/i", "1", "/v3", DeviceFixture.V3User, "", DeviceFixture.V3AuthPassword, "SHA1", "", DeviceFixture.V3PrivPassword, "AES", "");
                        Assert.True(waited > 0, "no waiting dialog after the switch");
                        // The switch closed the first traffic window, and the count goes back to
                        // one more than before.
                        Assert.DoesNotContain(first, TrafficForm.TrafficForms);
                        Assert.True(Pump(() => TrafficForm.TrafficForms.Count == before + 1, 10000), string.Join("; ", questions));
                        Assert.Equal(DeviceFixture.V3User, ((ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.SNMPCredentialsV3)Devices(form)["127.0.0.1"].Credentials).UserName);
                        // At least one of the questions, answered Yes, was about stopping the
                        // running capture.
                        Assert.Contains(questions, q => q.IndexOf("capture", StringComparison.OrdinalIgnoreCase) >= 0);
                        TrafficForm.TrafficForms.Last().Close();
                        Assert.True(Pump(() => form.Visible && !form.CaptureInProgress, 10000));
                    }
                    finally
                    {
                        dialogs.Dispose();
                        // The application's RuntimeData is set back to null through its public
                        // setter, found by reflection, after the dialog hook has been removed.
                        typeof(ValteMex.Common.ApplicationServices.WindowsFormsApplicationBase).GetProperty("RuntimeData").SetValue(app, null);
                    }
                }
            });
            Directory.Delete(folder, true);
        }

        /// <summary>A start of the running program with these arguments (the single instance gets them).</summary>
        private static void Start(NetFlowApplication app, params string[] args)
        {
            // OnStartupNextInstance is non-public, so it is invoked by reflection with the
            // arguments as a read-only list and false for bringing the window to the foreground.
            typeof(NetFlowApplication).GetMethod("OnStartupNextInstance", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(app, new object[] { new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs(args.ToList().AsReadOnly(), false) });
        }

        private static Dictionary<string, ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.NetworkDevice> Devices(ConfigurationForm form)
        {
            // Reads the window's private _devices field, which is keyed by device address.
            return (Dictionary<string, ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.NetworkDevice>)typeof(ConfigurationForm)
                .GetField("_devices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
