using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>Real NetFlow v5 datagrams, as a device exports them (network byte order).</summary>
    public static class NetFlowDatagrams
    {
        /// <summary>One 48-byte v5 flow record: 10 packets, first seen at uptime 1000 ms, last at 2000 ms.</summary>
        public static byte[] Flow(string source, int sourcePort, string destination, int destinationPort, byte protocol, int input, int output, long bytes)
        {
            var record = new byte[48];
            IPAddress.Parse(source).GetAddressBytes().CopyTo(record, 0);
            IPAddress.Parse(destination).GetAddressBytes().CopyTo(record, 4);
            Put(record, 12, input, 2);
            Put(record, 14, output, 2);
            Put(record, 16, 10, 4);
            Put(record, 20, bytes, 4);
            Put(record, 24, 1000, 4);
            Put(record, 28, 2000, 4);
            Put(record, 32, sourcePort, 2);
            Put(record, 34, destinationPort, 2);
            record[37] = 0x18;
            record[38] = protocol;
            return record;
        }

        /// <summary>A v5 datagram holding the records, sent now at uptime 3000 ms.</summary>
        public static byte[] V5(params byte[][] flows)
        {
            var datagram = new byte[24 + 48 * flows.Length];
            Put(datagram, 0, 5, 2);
            Put(datagram, 2, flows.Length, 2);
            Put(datagram, 4, 3000, 4);
            Put(datagram, 8, (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds, 4);
            Put(datagram, 16, 1, 4);
            for (int i = 0; i < flows.Length; i++)
                flows[i].CopyTo(datagram, 24 + 48 * i);
            return datagram;
        }

        private static void Put(byte[] buffer, int offset, long value, int length)
        {
            for (int i = length - 1; i >= 0; i--, value >>= 8)
                buffer[offset + i] = (byte)value;
        }

        public static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }
    }

    public static class UiTest
    {
        /// <summary>Every control of type T below the parent, depth first.</summary>
        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (var found in Find<T>(child))
                    yield return found;
            }
        }

        /// <summary>Pumps the UI thread's messages until the condition holds; false after the time is up.</summary>
        public static bool Pump(Func<bool> until, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>The UI thread; before it starts, the receiver of the (one) ConfigurationForm is given a free port.</summary>
        private static readonly Lazy<SynchronizationContext> UiContext = new Lazy<SynchronizationContext>(() =>
        {
            ValteMex.NetFlowRealtime.UI.Properties.Settings.Default.NetFlowPort = (ushort)NetFlowDatagrams.FreeUdpPort();
            SynchronizationContext context = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return context;
        });

        /// <summary>Runs the body on the one UI thread of the 006 tests (ConfigurationForm is a singleton bound to it).</summary>
        public static void Ui(Action body)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                UiContext.Value.Post(_ =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, null);
                Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "the window hangs");
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    /// <summary>
    /// Answers the dialogs a window opens while a test drives it (credential dialogs, message
    /// boxes): every 100 ms each visible form that is not one of the given windows is handed to
    /// the answer, which sets its fields and clicks, or closes it.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Dialogs(Action<Form> answer, params Form[] windows)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form dialog in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (dialog.Visible && Array.IndexOf(windows, dialog) < 0)
                    {
                        Seen.Add(MessageText(dialog) ?? dialog.GetType().Name);
                        try
                        {
                            answer(dialog);
                        }
                        catch (Exception failure)
                        {
                            Failure = Failure ?? failure;
                            dialog.Close();
                        }
                    }
            };
            _timer.Start();
        }

        /// <summary>The text of each message box handed to the answer, or the type name of another dialog.</summary>
        public List<string> Seen { get; } = new List<string>();

        /// <summary>A message box's text (Mono keeps it in msgbox_text); null for another form.</summary>
        public static string MessageText(Form box) =>
            (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(box);

        /// <summary>Clicks the dialog's button with that text ("Yes", "OK", ...).</summary>
        public static void Click(Form dialog, string text) =>
            UiTest.Find<Button>(dialog).First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>The first exception of the answer (its dialog was closed); thrown again at dispose.</summary>
        public Exception Failure { get; private set; }

        public void Dispose()
        {
            _timer.Dispose();
            if (Failure != null)
                ExceptionDispatchInfo.Capture(Failure).Throw();
        }
    }

    /// <summary>Capture files as 006 makes them, filled through the 005 receiver and collector.</summary>
    public static class CaptureFiles
    {
        /// <summary>A capture file made as 006 makes it (a copy of netflow.mdb), holding the flows of interface 2 of the device "router".</summary>
        public static string Capture(params byte[][] flows)
        {
            string path = Path.Combine(Path.GetTempPath(), "realtime-" + Guid.NewGuid().ToString("N") + ".mdb");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netflow.mdb"), path);
            var store = new AccessNetFlowDataStore(path);
            var receiver = new ReceiverService { Port = (ushort)NetFlowDatagrams.FreeUdpPort() };
            NetFlowCollector collector = null;
            receiver.CollectorDetected += (s, e) => collector = e.Collector;
            receiver.Start();
            try
            {
                using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    var to = new IPEndPoint(IPAddress.Loopback, receiver.Port);
                    byte[] hello = NetFlowDatagrams.V5(flows[0]);
                    Assert.True(UiTest.Pump(() => { device.Send(hello, hello.Length, to); return collector != null && collector.HasInterface(2); }, 10000));
                    collector.Name = "router";
                    collector.StartCapture(store, 2);
                    byte[] datagram = NetFlowDatagrams.V5(flows);
                    device.Send(datagram, datagram.Length, to);
                    Assert.True(UiTest.Pump(() => store.ExecuteScalar<int>("SELECT COUNT(*) FROM FlowStats") > 0, 10000), "no flows stored");
                    collector.StopCapture(store);
                }
            }
            finally
            {
                receiver.Stop();
                ((IDisposable)store).Dispose();
            }
            return path;
        }
    }

    /// <summary>The start command of a program: as users start it, it stops at the licence check.</summary>
    public static class StartCommand
    {
        public static void AssertLogsTheRefusedLicenceAndEnds(string exe)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the program did not end");
                Assert.Contains("The license check failed", output + error.Result);
            }
        }
    }
}
