/*
 * Exercises the traffic window of NetFlow Realtime on a live capture and on reopened capture
 * files. LiveCapture builds one window per test: a copy of the capture store with port 80 named
 * http, a receiver on a free port whose collector is detected by sending datagrams until interface
 * 2 shows up, and a CaptureNetFlowView with its TrafficForm. Tests send v5 datagrams or insert
 * rows straight into the store, then select tree nodes and toolbar entries and poll the grids,
 * chart data, legend and axis labels and status panels through reflection-based helpers. The
 * nested Dialogs answers the message boxes and file dialogs the window opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TrafficMonitor;
using ValteMex.Common.Utility;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using Xunit;

using static NetFlow.Tests.UiTest;

namespace NetFlow.Tests
{
    /// <summary>
    /// 006 traffic window, capture and browse: a TrafficForm over a CaptureNetFlowView as the main
    /// window's Start opens it (a copy of netflow.mdb with its service ports, the collector of the
    /// device 127.0.0.1 from a ReceiverService on a free port, interface 2), fed with real v5
    /// datagrams; then the capture file opened again from File > Open and File > Recent
    /// (BrowseNetFlowView).
    /// </summary>
    public class TrafficWindowCaptureTests
    {
        [Fact]
        public void LiveCaptureFillsTheTreeAndShowsTheSelectedNodeInBothChartsTitleAndStatusBar()
        {
            // Every test runs on the shared UI thread, because the window, its timers and
            // ConfigurationForm.Instance are bound to it.
            Ui(() =>
            {
                using (var capture = new LiveCapture())
                {
                    // With names true, rows of addresses and host names are also written into
                    // FlowCorrelation. This is what fills the domain, endpoint and conversation
                    // nodes checked below.
                    capture.SendTraffic(names: true);
                    var tree = capture.Tree;
                    var applications = (ApplicationsCategoryNode)tree.GetTopLevelNode(NetFlowDataCategory.Applications);
                    // Ports without a service name go under this single UnknownPortsNode, so 1234
                    // and later 22 are looked up there.
                    var unknown = applications.Nodes.Cast<CategoryNode>().OfType<UnknownPortsNode>().Single();
                    // The whole tree is polled as one condition for up to 15 s. The failure
                    // message lists every second-level node text, so a failure shows what was
                    // there.
                    Assert.True(Pump(() => Texts(applications).Contains("http (80/TCP)") && Texts(unknown).Contains("1234/TCP") &&
                                           Texts(tree.GetTopLevelNode(NetFlowDataCategory.Domains)).Contains("example.com") &&
                                           Texts(tree.GetTopLevelNode(NetFlowDataCategory.Endpoints)).Contains("www.example.com") &&
                                           Texts(tree.GetTopLevelNode(NetFlowDataCategory.Conversations)).Contains("localhost") &&
                                           Texts(tree.GetTopLevelNode(NetFlowDataCategory.Protocols)).SequenceEqual(new[] { "TCP", "UDP" }), 15000),
                                "the tree is not filled: " + string.Join(", ", tree.Nodes.Cast<CategoryNode>().SelectMany(Texts)));
                    Assert.True(unknown.Visible, "the unknown ports are hidden");

                    // Traffic of a later refresh comes into the tree.
                    capture.Send(NetFlowDatagrams.Flow("192.0.2.1", 4444, "127.0.0.1", 22, 6, 2, 3, 100));
                    // Port 22 reaches the tree only through a later refresh of the view, which
                    // shows that new traffic keeps arriving.
                    Assert.True(Pump(() => Texts(unknown).Contains("22/TCP"), 10000), "no refresh");

                    // The applications root: both charts and grids show its ports, inbound (interface
                    // 2 received) and outbound (interface 2 sent), the title names the category.
                    ((TreeView)tree).SelectedNode = applications;
                    // Interface 2 received the 5000-byte flow to port 80 and sent the 20000-byte
                    // flow from port 80. Both grids therefore show port 80.
                    Assert.True(Pump(() => GridValues(capture.In).Contains("80") && GridValues(capture.Out).Contains("80"), 10000), "no port 80 in the grids");
                    Assert.Equal("Traffic Analysis for: Applications", capture.In.ChartTitle);
                    Assert.Equal("Traffic Analysis for: Applications", capture.Out.ChartTitle);
                    // The values are boxed longs from GridValues, so the L suffix is needed: a
                    // boxed int 5000 would not equal a boxed long.
                    Assert.Contains(5000L, GridValues(capture.In, "TotalBytes"));
                    Assert.Contains(20000L, GridValues(capture.Out, "TotalBytes"));
                    Assert.Contains("80", Series(capture.In));
                    Assert.Contains("80", Series(capture.Out));
                    // The legend names the ports by the capture's service ports.
                    Assert.Equal("http (80/TCP)", Legend(capture.In, "80"));

                    // The protocols root: one series per protocol, named in the legend.
                    ((TreeView)tree).SelectedNode = tree.GetTopLevelNode(NetFlowDataCategory.Protocols);
                    // The protocol series are named by protocol number: 6 is TCP and 17 is UDP,
                    // and the legend turns 6 into "TCP".
                    Assert.True(Pump(() => Series(capture.In).SequenceEqual(new[] { "6", "17" }), 10000), "no protocol series");
                    Assert.Equal("TCP", Legend(capture.In, "6"));

                    // A domain node: its endpoints over time.
                    var domain = tree.GetTopLevelNode(NetFlowDataCategory.Domains).FindNode("example.com");
                    ((TreeView)tree).SelectedNode = (TreeNode)domain;
                    Assert.True(Pump(() => GridValues(capture.In).Contains("192.0.2.1"), 10000), "no endpoint of the domain");
                    Assert.Equal("Traffic Analysis for: example.com", capture.In.ChartTitle);
                    Assert.Equal(new[] { "192.0.2.1" }, Series(capture.In));
                    Assert.Equal("192.0.2.1", Legend(capture.In, "192.0.2.1"));

                    // The status bar: time left, storage used, traffic of the interface.
                    Assert.True(Pump(() => Status(capture.Form, "TimeRemaining").StartsWith("59 m"), 3000), Status(capture.Form, "TimeRemaining"));
                    // A fresh store file is far below the storage limit, so it shows 0%.
                    Assert.Equal("0%", Status(capture.Form, "StorageSpace"));
                    Assert.NotEqual("", Status(capture.Form, "TrafficIn"));
                    // The interface name comes from the NetworkInterfaceInfo built for interface 2
                    // in LiveCapture.
                    Assert.Equal("eth0", Status(capture.Form, "InterfaceName"));
                }
            });
        }

        [Fact]
        public void DisplayTopNPeriodUnitsAndRefreshRateChangeWhatIsQueriedAndShown()
        {
            Ui(() =>
            {
                using (var capture = new LiveCapture())
                {
                    // Without names only FlowStats rows are stored, which is enough for the
                    // application ports.
                    capture.SendTraffic();
                    // A record of half an hour ago, outside the 5-minute period.
                    capture.InsertOldRecord();
                    ((TreeView)capture.Tree).SelectedNode = capture.Tree.GetTopLevelNode(NetFlowDataCategory.Applications);
                    // With Display at 5 and Period at 5 minutes, four ports are in the inbound
                    // grid and the 30-minute-old 8080 row is not.
                    Assert.True(Pump(() => GridValues(capture.In, "TotalBytes").Count == 4, 10000), "not the 4 ports");
                    Assert.DoesNotContain("8080", GridValues(capture.In));

                    // Choose sets SelectedItem on the toolbar combo box. The grid is checked
                    // straight away without pumping, so the new limit applies before Choose
                    // returns.
                    Choose(capture.Form, "Display", "Top 2");
                    Assert.Equal(2, GridValues(capture.In, "TotalBytes").Count);
                    // Widening the period to 60 minutes takes in the half-hour-old record, so 8080
                    // appears in the grid and then in the tree.
                    Choose(capture.Form, "Period", "60 min");
                    Assert.Contains("8080", GridValues(capture.In));
                    Assert.True(Pump(() => capture.Tree.GetTopLevelNode(NetFlowDataCategory.Applications).FindNodeByValue(v => v is ServiceInfo && ((ServiceInfo)v).Port == 8080) != null, 5000), "not in the tree");

                    // The Y-axis text for 1,000,000 is taken while the units are kilobits. After
                    // switching to bytes, the same value must give a different label.
                    string kilobits = AxisLabel(capture.In, 1000000);
                    Choose(capture.Form, "Units", "Bytes");
                    Assert.Equal(UnitType.Bytes, capture.In.UnitDisplay);
                    Assert.Equal(UnitType.Bytes, capture.Out.UnitDisplay);
                    Assert.NotEqual(kilobits, AxisLabel(capture.In, 1000000));

                    // The refresh box is the only NumericUpDown in the window, and its value in
                    // seconds becomes the timer interval in milliseconds: 3 gives 3000.
                    Find<NumericUpDown>(capture.Form).Single().Value = 3;
                    Assert.Equal(3000, capture.RefreshInterval);
                }
            });
        }

        [Fact]
        public void StopButtonEndsTheCaptureAndTheWindowBrowsesTheStoredRangeWithThePickers()
        {
            Ui(() =>
            {
                using (var capture = new LiveCapture())
                {
                    capture.SendTraffic();
                    DateTime old = capture.InsertOldRecord();
                    // A byte count above the store's range: the record is discarded.
                    capture.Send(NetFlowDatagrams.Flow("192.0.2.1", 1234, "127.0.0.1", 80, 6, 2, 3, 3000000000));
                    Assert.True(Pump(() => capture.Store.DiscardedRecords == 1, 10000), "nothing discarded");
                    ((TreeView)capture.Tree).SelectedNode = capture.Tree.GetTopLevelNode(NetFlowDataCategory.Applications);

                    // The nested Dialogs answers each message box with OK and records its text.
                    using (var boxes = new Dialogs(DialogResult.OK))
                    {
                        ToolItem(capture.Form, "Stop Analysis").PerformClick();
                        // The stop is done once the view no longer captures and exactly one
                        // message box has been answered.
                        Assert.True(Pump(() => !capture.View.IsCapturing && boxes.Shown.Count == 1, 10000), "the capture goes on");
                        // The one box reports how many records were discarded, here the single
                        // oversized flow.
                        Assert.Equal(string.Format(Messages.DiscardedRecords, 1), boxes.Shown.Single());
                    }
                    Assert.False(capture.Collector.Capturing);
                    Assert.False(ToolItem(capture.Form, "Stop Analysis").Visible);
                    var pickers = Find<DateTimePicker>(capture.Form).ToList();
                    Assert.True(pickers.All(p => p.Visible), "no date pickers");
                    // MinTime is the old record's time exactly, which is why InsertOldRecord cuts
                    // the time to whole seconds.
                    Assert.Equal(old, capture.Form.MinTime);
                    Assert.Equal(capture.Store.GetQueryService().GetMaxDate(), capture.Form.MaxTime);

                    // The whole stored range, then only up to a minute after the old record.
                    Assert.True(Pump(() => GridValues(capture.In).Contains("8080") && GridValues(capture.In).Contains("80"), 5000), "not the stored range");
                    // Moving the end picker to one minute after the old record leaves only that
                    // record in range. GridValues compares whole cell texts, so the "8080" cell
                    // does not count as "80".
                    pickers.Single(p => p.Name == "_endTimeEditor").Value = old.AddMinutes(1);
                    Assert.Contains("8080", GridValues(capture.In));
                    Assert.DoesNotContain("80", GridValues(capture.In));
                }
            });
        }

        [Fact]
        public void TheOneHourAndTheStorageLimitStopTheCaptureWithTheirMessage()
        {
            Ui(() =>
            {
                using (var capture = new LiveCapture())
                using (var boxes = new Dialogs(DialogResult.OK))
                {
                    // Two seconds of the hour left.
                    typeof(CaptureNetFlowView).GetField("mTimerCountDown", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(capture.View, TimeSpan.FromSeconds(2));
                    Assert.True(Pump(() => !capture.View.IsCapturing && boxes.Shown.Count == 1, 10000), "no stop at the time limit");
                    Assert.Equal(Messages.TimeLimitReached, boxes.Shown.Single());
                    // The countdown panel stops at zero.
                    Assert.Equal("0 m 0 sec", Status(capture.Form, "TimeRemaining"));
                }
                using (var capture = new LiveCapture())
                using (var boxes = new Dialogs(DialogResult.OK))
                {
                    // The capture file at 2.1 GB (sparse).
                    using (var file = new FileStream(capture.Path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                        file.SetLength(2100000000);
                    Assert.True(Pump(() => !capture.View.IsCapturing && boxes.Shown.Count == 1, 10000), "no stop at the storage limit");
                    Assert.Equal(Messages.StorageLimitReached, boxes.Shown.Single());
                    // A file at or above the limit is shown as 100% used.
                    Assert.Equal("100%", Status(capture.Form, "StorageSpace"));
                }
            });
        }

        [Fact]
        public void ClosingWhileCapturingAsksFirstAndYesStopsTheCaptureAndDisposesTheWindow()
        {
            Ui(() =>
            {
                using (var capture = new LiveCapture())
                {
                    // Answering No to the capture-in-progress question cancels the close.
                    using (var boxes = new Dialogs(DialogResult.No))
                    {
                        capture.Form.Close();
                        Assert.Equal(new[] { Messages.CaptureInProgress }, boxes.Shown);
                    }
                    // The window is still shown and still capturing, so No kept everything as it
                    // was.
                    Assert.True(capture.Form.Visible && capture.View.IsCapturing, "closed without asking");

                    // The display values are put back before the real close, because closing saves
                    // them to the user settings.
                    capture.RestoreSettings();
                    // This time Yes lets the close go ahead: the capture stops and the window is
                    // disposed.
                    using (var boxes = new Dialogs(DialogResult.Yes))
                    {
                        capture.Form.Close();
                        Assert.Equal(new[] { Messages.CaptureInProgress }, boxes.Shown);
                    }
                    Assert.True(capture.Form.IsDisposed);
                    Assert.False(capture.View.IsCapturing);
                    Assert.False(capture.Collector.Capturing);
                    // A closed window is also taken out of TrafficForm.TrafficForms.
                    Assert.DoesNotContain(capture.Form, TrafficForm.TrafficForms);
                }
            });
        }

        [Fact]
        public void ACaptureFileOpensFromFileOpenAndTheRecentFilesAndShowsItsStoredTraffic()
        {
            Ui(() =>
            {
                using (var capture = new LiveCapture())
                {
                    // No names written by the test: the capture writes its addresses' rows when it stops.
                    capture.SendTraffic();
                    DateTime old = capture.InsertOldRecord();
                    ToolItem(capture.Form, "Stop Analysis").PerformClick();
                    // The capture has to be stopped before the file is opened again by other
                    // windows.
                    Assert.True(Pump(() => !capture.View.IsCapturing, 10000));

                    var windows = new List<TrafficForm>();
                    try
                    {
                        // File > Open Flow Capture, the file chosen in the dialog.
                        using (new Dialogs(DialogResult.OK, capture.Path))
                            MenuItem(capture.Form, "File", "Open Analysis File").PerformClick();
                        windows.Add(TrafficForm.TrafficForms.Last());
                        // Opening the file puts it first in the recent files list.
                        Assert.Equal(capture.Path, NetFlowApplication.RecentFileList.First());
                        // File > Recent lists it; choosing it opens one more window over it.
                        windows.Add(OpenRecent(windows[0], capture.Path));
                        // The File > Open window, the File > Recent window and the capture window
                        // are three different forms.
                        Assert.Equal(3, windows.Append(capture.Form).Distinct().Count());

                        foreach (var form in windows)
                        {
                            Assert.True(Pump(() => form.Visible, 10000));
                            var tree = Find<CategoryPaneView>(form).Single();
                            var applications = tree.GetTopLevelNode(NetFlowDataCategory.Applications);
                            Assert.Contains("http (80/TCP)", Texts(applications));
                            Assert.Contains("192.0.2.1", Texts(tree.GetTopLevelNode(NetFlowDataCategory.Endpoints)));
                            Assert.Contains("127.0.0.1", Texts(tree.GetTopLevelNode(NetFlowDataCategory.Conversations)));
                            // Each reopened window takes its title and interface name from the
                            // stored device "router" and its interface "eth0".
                            Assert.Equal("router - eth0", form.Text);
                            Assert.Equal("eth0", Status(form, "InterfaceName"));
                            // A browsed file is not being captured, so the stop tool is hidden and
                            // the pickers are shown.
                            Assert.False(ToolItem(form, "Stop Analysis").Visible);
                            Assert.True(Find<DateTimePicker>(form).All(p => p.Visible), "no date pickers");
                            Assert.Equal(old, form.MinTime);
                            ((TreeView)tree).SelectedNode = applications;
                            // 8080 exists only in the old inbound record, and port 80 goes out in
                            // the 20000-byte flow, so each grid shows stored traffic.
                            Assert.True(Pump(() => GridValues(Chart(form, "In")).Contains("8080") && GridValues(Chart(form, "Out")).Contains("80"), 10000), "the stored traffic is not shown");
                        }

                        // The units of a window are saved when it closes: the next one shows its charts in them.
                        Choose(windows[1], "Units", "Bytes");
                        windows[1].Close();
                        windows[1] = OpenRecent(windows[0], capture.Path);
                        Assert.Equal(UnitType.Bytes, Chart(windows[1], "In").UnitDisplay);

                        // A recent file that is gone: asked, and Yes takes it off the list.
                        string gone = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gone-" + Guid.NewGuid().ToString("N") + ".mdb");
                        // A path that was never created is added to the list, so choosing it finds
                        // no file.
                        NetFlowApplication.RecentFileList.Add(gone);
                        var recent = MenuItem(windows[0], "File", "Recent");
                        recent.ShowDropDown();
                        using (var boxes = new Dialogs(DialogResult.Yes))
                        {
                            // Recent items are matched by file name only.
                            recent.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == System.IO.Path.GetFileName(gone)).PerformClick();
                            // The message names the full missing path; the Yes answer takes it off
                            // the list.
                            Assert.Equal(new[] { string.Format(Messages.CaptureFileNotFound, gone) }, boxes.Shown);
                        }
                        Assert.False(NetFlowApplication.RecentFileList.ContainsPath(gone));
                        // No window was opened for the missing file, so the newest window is still
                        // windows[1].
                        Assert.Same(windows[1], TrafficForm.TrafficForms.Last());
                    }
                    finally
                    {
                        // Every window opened here is closed in finally; the capture window is
                        // left for LiveCapture.Dispose.
                        windows.ForEach(w => w.Close());
                    }
                }
            });
        }

        // Helpers

        /// <summary>
        /// A traffic window that closes shows the main window: its receiver takes the free port
        /// RealtimeTests chooses, whichever class opens it first.
        /// </summary>
        static TrafficWindowCaptureTests()
        {
            // Forces the type initializer of RealtimeTests to run before any test of this class
            // starts.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RealtimeTests).TypeHandle);
        }

        private static List<string> Texts(Infragistics.Win.UltraWinTree.UltraTreeNode node)
        {
            // Only the direct children of the node are read, as their display texts.
            return node.Nodes.Cast<CategoryNode>().Select(n => n.Text).ToList();
        }

        private static ControlTraffic.ControlTraffic Chart(Form form, string direction)
        {
            return Find<ControlTraffic.ControlTraffic>(form).Single(c => c.Name == "controlTraffic" + direction);
        }

        /// <summary>The grid's cells as text, or one column's values as numbers.</summary>
        private static List<object> GridValues(ControlTraffic.ControlTraffic chart, string column = null)
        {
            var grid = Find<DataGridView>(chart).Single();
            // Without a column name every cell is turned into text. With a column name only that
            // column's cells are turned into Int64, and rows missing from the grid give no value.
            return grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>())
                .Where(c => column == null || c.OwningColumn.Name == column)
                .Select(c => column == null ? (object)Convert.ToString(c.Value) : Convert.ToInt64(c.Value)).ToList();
        }

        /// <summary>The series of the chart: the columns of its data but the time.</summary>
        private static List<string> Series(ControlTraffic.ControlTraffic control)
        {
            var data = (DataTable)Find<Infragistics.Win.UltraWinChart.UltraChart>(control).Single().DataSource;
            // The chart data is a DataTable with a DT time column and one column per series. A
            // chart with no data yet gives an empty list.
            return data == null ? new List<string>() : data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => c != "DT").ToList();
        }

        /// <summary>The chart's legend text for a series, through the label renderer the legend names.</summary>
        private static string Legend(ControlTraffic.ControlTraffic control, string series)
        {
            var chart = Find<Infragistics.Win.UltraWinChart.UltraChart>(control).Single();
            var summary = (DataTable)Find<Infragistics.Win.UltraWinGrid.UltraGrid>(control).Single().DataSource;
            // The series' row index in the chart's summary grid is the DATA_ROW the label renderer
            // expects; First throws if the series is not in that grid.
            int row = summary.Rows.IndexOf(summary.Rows.Cast<DataRow>().First(r => Convert.ToString(r[0]) == series));
            var context = new System.Collections.Hashtable { { "ITEM_LABEL", series }, { "DATA_ROW", row } };
            // The legend format string looks like "<ID>". ITEM_LABEL stands for the series name
            // itself; any other ID names a renderer in the chart's LabelHash.
            string id = chart.Legend.FormatString.Trim('<', '>');
            return id == "ITEM_LABEL" ? series : ((Infragistics.UltraChart.Resources.IRenderLabel)chart.LabelHash[id]).ToString(context);
        }

        /// <summary>The text of the chart's Y axis for a value, through the label renderer the axis names.</summary>
        private static string AxisLabel(ControlTraffic.ControlTraffic control, double value)
        {
            var chart = Find<Infragistics.Win.UltraWinChart.UltraChart>(control).Single();
            // The axis format string has the same "<ID>" form, and its renderer is called with the
            // value as DATA_VALUE.
            string id = chart.Axis.Y.Labels.ItemFormatString.Trim('<', '>');
            return ((Infragistics.UltraChart.Resources.IRenderLabel)chart.LabelHash[id]).ToString(new System.Collections.Hashtable { { "DATA_VALUE", value } });
        }

        private static string Status(Form form, string panel)
        {
            // Panels are looked up by key, so the panel names used in the tests have to match the
            // status bar's keys.
            return Find<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>(form).Single().Panels[panel].Text;
        }

        /// <summary>The toolbar item of a tool.</summary>
        private static ToolStripItem ToolItem(Form form, string key)
        {
            // The menu bar is left out, so only toolbar items are searched. Each item carries its
            // ToolBase in Tag, and Single throws if the key matches no item or more than one.
            return Find<ToolStrip>(form).Where(t => !(t is MenuStrip)).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Tag is ToolBase && ((ToolBase)i.Tag).Key == key);
        }

        /// <summary>An item of the menu bar, its drop-down shown.</summary>
        private static ToolStripMenuItem MenuItem(Form form, string menu, string key)
        {
            var top = Find<MenuStrip>(form).Single().Items.Cast<ToolStripMenuItem>().Single(i => ((ToolBase)i.Tag).Key == menu);
            // The drop-down is shown first so that its items exist and can be clicked like a user
            // would.
            top.ShowDropDown();
            return top.DropDownItems.OfType<ToolStripMenuItem>().Single(i => ((ToolBase)i.Tag).Key == key);
        }

        /// <summary>Opens the capture file from File > Recent of the window: the window it opens.</summary>
        private static TrafficForm OpenRecent(Form form, string path)
        {
            var recent = MenuItem(form, "File", "Recent");
            recent.ShowDropDown();
            // First picks the first entry with that file name when the list has several.
            recent.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == System.IO.Path.GetFileName(path)).PerformClick();
            // The click opens the window synchronously, so the newest entry in TrafficForms is the
            // one just opened.
            return TrafficForm.TrafficForms.Last();
        }

        /// <summary>Picks the entry of a combo box on the toolbar, as the user does.</summary>
        private static void Choose(Form form, string tool, string text)
        {
            var box = (ToolStripComboBox)ToolItem(form, tool);
            // The combo box items are ValueListItems, matched by the text the user sees.
            box.SelectedItem = box.Items.Cast<Infragistics.Win.ValueListItem>().Single(i => i.DisplayText == text);
        }

        /// <summary>
        /// A capture as ConfigurationForm.CreateNewAnalysis starts it, on the test UI thread.
        /// </summary>
        private sealed class LiveCapture : IDisposable
        {
            /// <summary>
            /// Each capture gets its own store file, which Dispose deletes unless KeepFile is set.
            /// </summary>
            public readonly string Path = CaptureStoreFixture.NewStoreFile();
            public readonly AccessNetFlowDataStore Store;
            public NetFlowCollector Collector { get; private set; }
            public readonly CaptureNetFlowView View;
            public readonly TrafficForm Form;
            /// <summary>
            /// When set, Dispose leaves the store file on disk.
            /// </summary>
            public bool KeepFile;
            /// <summary>
            /// The receiver gets a free port in the constructor before it starts.
            /// </summary>
            private readonly ReceiverService _receiver = new ReceiverService();
            private readonly UdpClient _device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            private readonly IPEndPoint _to;
            /// <summary>
            /// The four display values read when the window opened, in the order limit, period,
            /// units, refresh rate.
            /// </summary>
            private readonly object[] _saved;

            public LiveCapture()
            {
                Store = new AccessNetFlowDataStore(Path);
                var services = new NetFlowDS.ServicePortsTable();
                // Port 80 over protocol 6 (TCP) is named http, which turns into labels such as
                // "http (80/TCP)".
                services.AddServicePortsInfo(80, 6, "http");
                Store.ServicePortsDAL.AddServices(services);

                _receiver.CollectorDetected += (s, e) => Collector = e.Collector;
                _receiver.Port = (ushort)NetFlowDatagrams.FreeUdpPort();
                _receiver.Start();
                _to = new IPEndPoint(IPAddress.Loopback, _receiver.Port);
                // Pump calls the condition in a loop, so a datagram is sent about every 10 ms
                // until the collector is detected and knows interface 2.
                Assert.True(Pump(() => { Send(NetFlowDatagrams.Flow("192.0.2.7", 7000, "127.0.0.1", 7001, 6, 2, 3, 9999)); return Collector != null && Collector.HasInterface(2); }, 10000));

                var nic = new NetworkInterfaceInfo(new NetworkDevice("router", "127.0.0.1", new VendorInfo()), 2, "eth0");
                Collector.Name = nic.DeviceName;
                // The view is built only after the collector knows interface 2, so the capture is
                // on an interface the collector has seen.
                View = new CaptureNetFlowView(Store, nic, Collector);
                Form = new TrafficForm(View);
                Form.Show();
                Assert.True(Pump(() => Form.Visible, 10000));
                // The display values are kept in the user settings on close: each window starts
                // from the same ones, and the saved ones are put back before closing.
                _saved = new object[] { Form.DisplayLimit, Form.DisplayPeriod, Form.DisplayUnits, Form.RefreshRate };
                // Top 5, a 5-minute period, kilobits and a 1-second refresh are the starting
                // values the tests rely on.
                Form.DisplayLimit = 5;
                Form.DisplayPeriod = 5;
                Form.DisplayUnits = UnitType.Kilobits;
                Form.RefreshRate = 1;
            }

            public CategoryPaneView Tree => Find<CategoryPaneView>(Form).Single();
            public ControlTraffic.ControlTraffic In => Chart(Form, "In");
            public ControlTraffic.ControlTraffic Out => Chart(Form, "Out");
            /// <summary>
            /// The view's private _trafficTimer is a Windows Forms timer, and its Interval in
            /// milliseconds comes from the refresh rate.
            /// </summary>
            public int RefreshInterval => ((Timer)typeof(CaptureNetFlowView).GetField("_trafficTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(View)).Interval;

            public void Send(params byte[][] flows)
            {
                byte[] datagram = NetFlowDatagrams.V5(flows);
                _device.Send(datagram, datagram.Length, _to);
            }

            /// <summary>
            /// Traffic of interface 2 in both directions, two ports over TCP and two over UDP, and
            /// (with names) the names the resolver would write for its addresses.
            /// </summary>
            public void SendTraffic(bool names = false)
            {
                // The wait below is for three rows beyond those already stored, so earlier rows do
                // not satisfy it.
                int stored = Count("SELECT COUNT(*) FROM FlowStats");
                Send(NetFlowDatagrams.Flow("192.0.2.1", 1234, "127.0.0.1", 80, 6, 2, 3, 5000),
                     NetFlowDatagrams.Flow("127.0.0.1", 80, "192.0.2.1", 1234, 6, 3, 2, 20000),
                     NetFlowDatagrams.Flow("192.0.2.1", 5353, "192.0.2.3", 5354, 17, 2, 3, 300));
                Assert.True(Pump(() => Count("SELECT COUNT(*) FROM FlowStats") >= stored + 3, 10000), "no flows stored");
                if (!names)
                    return;
                foreach (var host in new[] { new[] { "192.0.2.1", "www.example.com", "example.com" }, new[] { "127.0.0.1", "localhost", "" }, new[] { "192.0.2.3", "192.0.2.3", "" } })
                {
                    double sort = host[0].Split('.').Select(double.Parse).Aggregate((a, b) => a * 1000 + b);
                    // The host name is written into both Hostname and FullHostname.
                    Store.ExecuteNonQuery(string.Format("INSERT INTO FlowCorrelation (IPAddressSort, IPAddress, Hostname, FullHostname, DomainName) VALUES ({0}, '{1}', '{2}', '{2}', '{3}')", sort, host[0], host[1], host[2]));
                }
            }

            /// <summary>A stored inbound record of port 8080, half an hour old (its time, to the second).</summary>
            public DateTime InsertOldRecord()
            {
                DateTime time = DateTime.Now.AddMinutes(-30);
                // Cutting the time to whole seconds matches the "yyyy-MM-dd HH:mm:ss" text stored
                // below, so MinTime can be compared for equality.
                time = time.AddTicks(-(time.Ticks % TimeSpan.TicksPerSecond));
                Store.ExecuteNonQuery("INSERT INTO FlowStats (DT, NodeID, SourceIPSort, SourcePort, DestIPSort, DestPort, InterfaceIDRx, InterfaceIDTx, Protocol, TotalPackets, TotalBytes) VALUES ('" +
                                      time.ToString("yyyy-MM-dd HH:mm:ss") + "', 1, 192000002001, 8080, 127000000001, 8081, 2, 3, 6, 1, 1000000)");
                return time;
            }

            public int Count(string sql) => Store.ExecuteScalar<int>(sql);

            public void RestoreSettings()
            {
                // The casts follow the order in which the constructor filled _saved.
                Form.DisplayLimit = (int)_saved[0];
                Form.DisplayPeriod = (int)_saved[1];
                Form.DisplayUnits = (UnitType)_saved[2];
                Form.RefreshRate = (int)_saved[3];
            }

            public void Dispose()
            {
                try
                {
                    // A test may already have closed and disposed the window, and then there is
                    // nothing to close.
                    if (!Form.IsDisposed)
                    {
                        RestoreSettings();
                        // Dialogs with its default Yes answers the capture-in-progress question
                        // that closing a capturing window asks.
                        using (new Dialogs())
                        {
                            Form.Close();
                        }
                    }
                    Form.Dispose();
                    // A closing traffic window shows the main window, so it is hidden again for
                    // the next test.
                    ConfigurationForm.Instance.Hide();
                }
                finally
                {
                    // The receiver, the device socket and the file are released in finally even
                    // when closing the window throws.
                    _receiver.Stop();
                    _device.Close();
                    if (!KeepFile)
                        File.Delete(Path);
                }
            }
        }

        /// <summary>
        /// Answers each dialog the window shows: a message box (its text is kept; Mono keeps it in
        /// msgbox_text) with the answer, a file dialog with the file name and Open.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// The field is found once, on the message box form type nested in MessageBox, and its
            /// DeclaringType is also used to recognise message boxes.
            /// </summary>
            private static readonly FieldInfo Text = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm").GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            /// <summary>
            /// A Windows Forms timer keeps ticking inside the nested loop of a modal dialog, so it
            /// can answer dialogs the window shows while a test call waits.
            /// </summary>
            private readonly Timer _timer = new Timer { Interval = 100 };
            public readonly List<string> Shown = new List<string>();

            public Dialogs(DialogResult answer = DialogResult.Yes, string fileName = null)
            {
                _timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, because closing a box changes Application.OpenForms
                    // during the loop.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        if (Text.DeclaringType.IsInstanceOfType(box))
                        {
                            Shown.Add((string)Text.GetValue(box));
                            // DialogResult is set before Close, so the code that showed the box
                            // gets the chosen answer.
                            box.DialogResult = answer;
                            box.Close();
                        }
                        else if (box.GetType().Name == "DialogForm" && fileName != null)
                        {
                            // The file name goes into the editable combo box, the one with
                            // DropDown style, and Open is clicked to accept it.
                            Find<ComboBox>(box).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                            Find<Button>(box).First(b => b.Text == "Open").PerformClick();
                        }
                    }
                };
                _timer.Start();
            }

            public void Dispose()
            {
                _timer.Dispose();
            }
        }
    }
}
