/*
 * Drives a TrafficForm end to end through its tools, menus and tree, and answers every modal
 * dialog it opens from a list of scripted steps. It then checks what results: report files,
 * clipboard content, rows saved to the capture, and the state of splitters and menu items. Each
 * test builds a Window, which writes a capture of three flows, stores service names in it, opens
 * it and waits for the Applications tree to hold ports 80 and 1234; disposing the Window closes
 * the form and deletes the capture. A Script must be created before the click that opens a dialog,
 * and its steps run in order, one per dialog, so step order must match the order in which the form
 * opens its dialogs. All form work runs inside Ui.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlowRealtime.UI;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Resources;
using Xunit;

using static NetFlow.Tests.UiTest;

namespace NetFlow.Tests
{
    /// <summary>
    /// 006 traffic window, reports, application mappings and the chart tools: a TrafficForm over a
    /// capture file as File › Open opens it (FileHelper.OpenCaptureFile, BrowseNetFlowView), the
    /// file filled through the 005 receiver with real v5 datagrams of interface 2 (port 80, named
    /// "http" in the capture, and the unknown ports 1234, 4444 and 5001). The dialogs the window
    /// opens are answered by a script on a timer, as a user would answer them.
    /// </summary>
    public class TrafficWindowReportTests
    {
        [Fact]
        public void ReportOfTheSelectedCategoryHoldsTitleDeviceInterfacePeriodChartImagesAndTables()
        {
            // A fresh folder per run, so report files of another run cannot satisfy the asserts;
            // it is deleted with all its contents in the finally block.
            string folder = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Both values are read inside Ui while the window is alive and checked after it is
            // disposed, against the report loaded from disk.
            string windowText = null, period = null;
            try
            {
                Ui(() =>
                {
                    using (var window = new Window())
                    {
                        windowText = window.Form.Text;
                        // No category selected: the user is told, no file is asked for.
                        using (var script = new Script(window, d => Answer(d, Messages.ReportNoCategorySelected, "OK")))
                        {
                            // The only step accepts just the message with the
                            // ReportNoCategorySelected text, so Done proves that exact message
                            // came up and was confirmed.
                            window.Click("Generate report...");
                            Assert.True(script.Done);
                            // Shown records the type name of a form without message text, so a
                            // DialogForm entry would mean a file dialog was opened.
                            Assert.DoesNotContain(script.Shown, s => s == "DialogForm");
                        }

                        window.Select(window.Applications);
                        // The grid text joins the name stored in the capture with the port, which
                        // shows the category's data is loaded before the report is asked for.
                        Assert.True(Pump(() => window.GridTexts(window.In).Contains("http (80)"), 10000), "no port 80 in the inbound grid");
                        // A name without extension: the report filter's extension is added.
                        using (var script = new Script(window, d => FileAnswer(d, Path.Combine(folder, "capture"))))
                        {
                            // The answer gives "capture" with no extension, and the report is then
                            // loaded as capture.htm below.
                            window.Click("Generate report...");
                            Assert.True(script.Done);
                        }
                        // Kept to compare with the displayed time frame row of the report.
                        period = window.Form.StartTime + " - " + window.Form.EndTime;
                    }
                });

                // The report is read as XHTML, so every element name needs this namespace; without
                // it the lookups below find nothing.
                XNamespace x = "http://www.w3.org/1999/xhtml";
                var html = XDocument.Load(Path.Combine(folder, "capture.htm"));
                Assert.Equal("router - Interface 2", windowText);
                Assert.EndsWith("-" + windowText, html.Descendants(x + "title").Single().Value);
                // Each row of the capture_info table becomes header text → cell text, keyed by the
                // localized captions; a repeated header would make ToDictionary throw.
                var info = html.Descendants(x + "table").First(t => (string)t.Attribute("class") == "capture_info").Elements(x + "tr")
                               .ToDictionary(r => r.Element(x + "th").Value, r => r.Element(x + "td").Value);
                Assert.Contains("127.0.0.1", info[Strings.ReportsDevice]);
                Assert.EndsWith("(SNMP Index 2)", info[Strings.ReportsInterface]);
                Assert.Equal(period, info[Strings.ReportsDisplayedTimeFrame]);
                // The whole capture's time frame is checked only for shape: two non-blank parts
                // joined by " - ".
                Assert.Matches(@"^\S.* - \S.*$", info[Strings.ReportsTimeFrame]);

                // One part per chart: its title, its image (saved as JPEG next to the report) and
                // its grid with the names of the ports.
                var views = html.Descendants(x + "div").Where(d => (string)d.Attribute("class") == "traffic_data").ToList();
                // Exactly two traffic_data parts, inbound first, identified by their title
                // paragraphs.
                Assert.Equal(new[] { "Inbound Traffic", "Outbound Traffic" }, views.Select(v => v.Element(x + "p").Value));
                foreach (var view in views)
                {
                    // The image path is relative to the report, under Files/, and is resolved
                    // against the report folder.
                    string src = (string)view.Element(x + "img").Attribute("src");
                    Assert.StartsWith("Files/", src);
                    using (var image = Image.FromFile(Path.Combine(folder, src)))
                        Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                    Assert.Contains("http (80)", view.Descendants(x + "td").Select(td => td.Value));
                }
                // The style sheet and the two header images must be copied beside the report for
                // it to render.
                foreach (string file in new[] { "ReportStyles.css", "Header2.jpg", "Spacer2.jpg" })
                    Assert.True(File.Exists(Path.Combine(folder, "Files", file)), file + " is not copied");
                string footer = html.Descendants(x + "div").Single(d => (string)d.Attribute("id") == "footer").Value;
                // ReportsGeneratedBy is a format string; only its fixed text before the first '{'
                // is compared, so the string must contain a placeholder or IndexOf gives -1 and
                // Substring throws.
                Assert.StartsWith(Strings.ReportsGeneratedBy.Substring(0, Strings.ReportsGeneratedBy.IndexOf('{')), footer);
                Assert.Contains(DateTime.Now.Year.ToString(), footer);
            }
            finally
            {
                // Recursive, so the Files subfolder and images go too.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MappingsAddedEditedImportedAndDeletedAreSavedToTheCaptureAndNameTheTreeAndTheCharts()
        {
            string csv = Path.GetTempFileName();
            // Two valid lines; the second has spaces around an upper-case protocol, and both lines
            // must still import (udp is saved as 17, tcp as 6).
            File.WriteAllText(csv, "5353,udp,mdns\n8080, TCP ,proxy\n");
            try
            {
                Ui(() =>
                {
                    // Port 1234 named in the capture, 4444 and 5001 among the unknown ports.
                    using (var window = new Window("game"))
                    {
                        window.Select(window.Applications);
                        // Steps alternate between the mapping form and the dialog it opens: each
                        // mapping-form step only queues a button click through Later, and the next
                        // step answers the child dialog. A false return leaves a dialog waiting
                        // for a later callback.
                        using (var script = new Script(window,
                            d => d is ApplicationMappingForm && Later(d, () => Button(d, "AddNewMappingButton").PerformClick()),
                            d => Mapping(d, Strings.AddMappingTitle, "chat", 4444),
                            d => d is ApplicationMappingForm && SelectRow(d, "http") && Later(d, () => Button(d, "EditButton").PerformClick()),
                            d => Mapping(d, Strings.EditMappingTitle, "web", null),
                            d => d is ApplicationMappingForm && Later(d, () => Button(d, "ShowFileDialogButton").PerformClick()),
                            d => FileAnswer(d, csv),
                            d => Answer(d, string.Format(Messages.ImportedNumItems, 2, 2), "OK"),
                            d => d is ApplicationMappingForm && SelectRow(d, "game") && Later(d, () => Button(d, "DeleteButton").PerformClick()),
                            d => Answer(d, null, "Yes"),
                            d => d is ApplicationMappingForm && Later(d, () => Button(d, "OKButton").PerformClick())))
                        {
                            window.Click("Application Mappings");
                            // On failure the message names the step reached and every dialog seen.
                            Assert.True(script.Done, "the script stopped at step " + script.Step + ": " + string.Join(", ", script.Shown));
                        }

                        // Saved to the capture file.
                        var saved = window.Form.NetFlowDataStore.ServicePortsDAL.GetServices().Select(r => r.Port + "/" + r.Protocol + " " + r.ServiceName).OrderBy(s => s);
                        Assert.Equal(new[] { "4444/6 chat", "5353/17 mdns", "80/6 web", "8080/6 proxy" }, saved);

                        // The tree and the charts take the names; the port that lost its name is
                        // shown among the unknown ports, the one still unnamed stays as it was.
                        Assert.Equal("web", ((CategoryNode)window.Applications.FindPort(80, Protocol.TCP)).Text);
                        Assert.Equal("chat", ((CategoryNode)window.Applications.FindPort(4444, Protocol.TCP)).Text);
                        // Port 5001 has no mapping, so its node keeps the port/protocol text.
                        Assert.Equal("5001/TCP", ((CategoryNode)window.Applications.FindPort(5001, Protocol.TCP)).Text);
                        var unnamed = (CategoryNode)window.Applications.FindPort(1234, Protocol.TCP);
                        // Port 1234 lost its name, so its node now sits under the unknown ports
                        // node with the bare port as text and stays attached to the tree.
                        Assert.IsType<UnknownPortsNode>(unnamed.Parent);
                        Assert.Equal("1234", unnamed.Text);
                        Assert.NotNull(unnamed.TreeView);
                        // The grids are refreshed before their texts are read, so they carry the
                        // new names.
                        window.Form.RefreshViews();
                        Assert.Contains("web (80)", window.GridTexts(window.In));
                        Assert.Contains("chat (4444)", window.GridTexts(window.In));
                        Assert.DoesNotContain("game (1234)", window.GridTexts(window.Out));
                    }
                });
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void ABadFileCancelOrTheTitleBarLeaveTheMappingsAsTheyWereAndTheTreeMapsAnUnknownPort()
        {
            string csv = Path.GetTempFileName();
            // The second line lacks a name, so the whole import is refused and even the valid
            // first line must not be taken.
            File.WriteAllText(csv, "8080,tcp,proxy\n80,tcp\n");
            try
            {
                Ui(() =>
                {
                    using (var window = new Window())
                    {
                        // The same DAL is read at the end to prove nothing reached the capture.
                        var registry = window.Form.NetFlowDataStore.ServicePortsDAL;
                        // A bad line: nothing of the file is taken. Then an added row, and Cancel.
                        using (var script = new Script(window,
                            d => d is ApplicationMappingForm && Later(d, () => Button(d, "ShowFileDialogButton").PerformClick()),
                            d => FileAnswer(d, csv),
                            d => Answer(d, Messages.InvalidMappingData, "OK"),
                            d => d is ApplicationMappingForm && Rows(d).SequenceEqual(new[] { "http" }) && Later(d, () => Button(d, "AddNewMappingButton").PerformClick()),
                            d => Mapping(d, Strings.AddMappingTitle, "game", 1234),
                            d => d is ApplicationMappingForm && Rows(d).Count == 2 && Later(d, () => Button(d, "Cancel_Button").PerformClick())))
                        {
                            window.Click("Application Mappings");
                            Assert.True(script.Done, "the script stopped at step " + script.Step + ": " + string.Join(", ", script.Shown));
                        }
                        // Closed from the title bar after an add.
                        using (var script = new Script(window,
                            d => d is ApplicationMappingForm && Later(d, () => Button(d, "AddNewMappingButton").PerformClick()),
                            d => Mapping(d, Strings.AddMappingTitle, "game", 1234),
                            d => d is ApplicationMappingForm && Rows(d).Count == 2 && Later(d, d.Close)))
                        {
                            window.Click("Application Mappings");
                            Assert.True(script.Done, "the script stopped at step " + script.Step + ": " + string.Join(", ", script.Shown));
                        }
                        // Reopening shows the mappings as stored: only "http", so neither the
                        // Cancel nor the close kept the added row.
                        using (var script = new Script(window, d => d is ApplicationMappingForm && Rows(d).SequenceEqual(new[] { "http" }) && Later(d, () => Button(d, "OKButton").PerformClick())))
                        {
                            window.Click("Application Mappings");
                            Assert.True(script.Done, "the changes are still in the mappings");
                        }
                        Assert.Equal(new[] { "http" }, registry.GetServices().Select(r => r.ServiceName));

                        // Map port... on the unknown port of the tree: its port and protocol are fixed.
                        var unknown = window.Applications.FindPort(1234, Protocol.TCP);
                        window.Select(unknown);
                        // The tree's dialog has its own title and the port is passed as null: the
                        // dialog already holds the port and protocol, and only the name is typed.
                        using (var script = new Script(window, d => Mapping(d, "Application Mapping", "game", null)))
                        {
                            window.ContextClick("Map port...");
                            Assert.True(script.Done);
                        }
                        // The renamed node shows name, port and protocol.
                        Assert.Equal("game (1234/TCP)", unknown.Text);
                        // The mapping is saved under protocol 6, the TCP value used throughout.
                        Assert.Equal("game", registry.GetServices().Single(r => r.Port == 1234 && r.Protocol == 6).ServiceName);
                    }
                });
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void SaveChartWritesTheChartInTheChosenFormatAndPrintAsksForThePrinter()
        {
            // A unique temporary name with a .png extension, deleted in finally.
            string png = Path.Combine(Path.GetTempPath(), "chart-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                Ui(() =>
                {
                    using (var window = new Window())
                    {
                        window.Select(window.Applications);
                        using (var script = new Script(window,
                            d => d is ChartSelectionForm && Later(d, () => { ((ChartSelectionForm)d).CheckedIndex = 1; Button(d, "OKButton").PerformClick(); }),
                            d => FileAnswer(d, png, 3)))
                        {
                            window.Click("Save Chart");
                            Assert.True(script.Done, "the script stopped at step " + script.Step);
                        }
                        using (var image = Image.FromFile(png))
                        {
                            Assert.Equal(ImageFormat.Png, image.RawFormat);
                            // The saved image has a fixed size, independent of the window's size.
                            Assert.Equal(new Size(620, 320), image.Size);
                        }

                        // Print: the dialog, to a file; without a printer (as here) the window says
                        // so and stays.
                        using (var script = new Script(window, d => PrintAnswer(d), d => Answer(d, null, "OK")))
                        {
                            window.Click("Print");
                            // At least one step means the print dialog was answered; the message
                            // box is optional because a printer may be installed.
                            Assert.True(script.Step >= 1, "no print dialog");
                            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
                                Assert.Contains(script.Shown, s => s.Contains("printer"));
                        }
                        // The window must stay open whether or not printing failed.
                        Assert.True(window.Form.Visible);
                    }
                });
            }
            finally
            {
                File.Delete(png);
            }
        }

        [Fact]
        public void EditCopyAndCutShowHideOfTheChartsAndTheViewsPaneAndOpenView()
        {
            Ui(() =>
            {
                using (var window = new Window())
                {
                    // Cut gives the text of the active node of the tree.
                    window.Select(window.Applications);
                    // Cleared first, so clipboard content from earlier cannot pass the check.
                    Clipboard.Clear();
                    window.Click("Cut");
                    Assert.Equal(window.Applications.Text, Clipboard.GetText());
                    // Nothing focused: Copy asks which chart and copies its picture.
                    using (var script = new Script(window, d => d is ChartSelectionForm && Later(d, () => Button(d, "OKButton").PerformClick())))
                    {
                        Clipboard.Clear();
                        // With no chart focused, Copy asks which chart to copy; OK accepts the
                        // dialog's default choice.
                        window.Click("Copy");
                        Assert.True(script.Done, "no chart choice");
                        Assert.True(Clipboard.ContainsImage(), "no chart picture");
                    }

                    // View › Inbound/Outbound traffic, and the close button of a chart.
                    var charts = Find<SplitContainer>(window.Form).Single(s => s.Name == "trafficControlsSplitter");
                    window.Click("Inbound Traffic");
                    // Hiding inbound collapses the first panel, disables Outbound Traffic so both
                    // charts cannot be hidden at once, and relabels the item to "show".
                    Assert.True(charts.Panel1Collapsed);
                    Assert.False(window.Item("Outbound Traffic").Enabled);
                    Assert.Equal(Strings.ShowInboundTraffic, window.Item("Inbound Traffic").Text);
                    window.Click("Inbound Traffic");
                    Assert.False(charts.Panel1Collapsed);
                    // The chart's own close button hides it the same way the View item does.
                    Find<Button>(window.Out).Single(b => b.Name == "CloseButton").PerformClick();
                    Assert.True(charts.Panel2Collapsed);
                    Assert.False(window.Item("Inbound Traffic").Enabled);
                    window.Click("Outbound Traffic");
                    Assert.False(charts.Panel2Collapsed);
                    Assert.Equal(Strings.HideOutboundTraffic, window.Item("Outbound Traffic").Text);

                    // View › Views pane.
                    var views = Find<SplitContainer>(window.Form).Single(s => s.Name == "viewsTrafficSplitter");
                    window.Click("Views");
                    Assert.True(views.Panel1Collapsed);
                    Assert.Equal(Strings.ShowViewsPane, window.Item("Views").Text);
                    window.Click("Views");
                    Assert.False(views.Panel1Collapsed);

                    // Open View (the tree's context menu of a category) shows the category again.
                    window.In.ChartTitle = window.Out.ChartTitle = "";
                    window.ContextClick("Open View");
                    Assert.Equal(string.Format(Strings.TrafficAnalysisFor, Strings.Applications), window.In.ChartTitle);
                }
            });
        }

        // Helpers

        /// <summary>Clicks the button of a message box with that text (any text when null).</summary>
        private static bool Answer(Form dialog, string text, string button)
        {
            // A null text from MessageText makes the step decline; a non-null text must match
            // unless no text was asked for.
            string shown = Dialogs.MessageText(dialog);
            // && binds tighter than ||: decline when nothing was read, or when a wanted text
            // differs.
            if (shown == null || text != null && shown != text)
                return false;
            Dialogs.Click(dialog, button);
            return true;
        }

        /// <summary>Fills an application mapping dialog of that title and clicks OK (the port stays when null).</summary>
        private static bool Mapping(Form dialog, string title, string name, int? port)
        {
            // The title tells the add, edit and tree dialogs apart, so a step cannot answer the
            // wrong one.
            if (!(dialog is ApplicationMappingShortForm) || dialog.Text != title)
                return false;
            // Found by name anywhere in the dialog's control tree; Single fails the step loudly
            // when the editor is missing or repeated.
            dialog.Controls.Find("_applicationNameEditor", true).Single().Text = name;
            if (port != null)
            {
                // The protocol combo takes the numeric value of Protocol.TCP, and the port is set
                // only when one is given, leaving edit and tree dialogs with their preset port.
                Find<UltraComboEditor>(dialog).Single().Value = (int)Protocol.TCP;
                Find<NumericUpDown>(dialog).Single().Value = port.Value;
            }
            Button(dialog, "OKButton").PerformClick();
            return true;
        }

        /// <summary>Answers Mono's file dialog: the file name, and the filter (1-based) when given.</summary>
        private static bool FileAnswer(Form dialog, string path, int filterIndex = 0)
        {
            // The dialog form keeps its FileDialog in a private "owner" field; when the field is
            // missing or holds something else, the step returns false and waits for another
            // dialog.
            var owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) as FileDialog;
            if (owner == null)
                return false;
            if (filterIndex > 0)
                Field<ComboBox>(owner, "fileTypeComboBox").SelectedIndex = filterIndex - 1;
            Field<ComboBox>(owner, "fileNameComboBox").Text = path;
            Field<Button>(owner, "openSaveButton").PerformClick();
            return true;
        }

        /// <summary>Answers Mono's print dialog: print to a file, OK.</summary>
        private static bool PrintAnswer(Form dialog)
        {
            // Same lookup as for the file dialog, but the owner must be a PrintDialog.
            var owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) as PrintDialog;
            if (owner == null)
                return false;
            // Printing to a file, so no paper job is sent.
            Field<CheckBox>(owner, "chkbox_print").Checked = true;
            Field<Button>(owner, "accept_button").PerformClick();
            return true;
        }

        /// <summary>
        /// GetField with NonPublic finds only fields declared on that exact type, so the base type
        /// is tried first and the runtime type second; when neither holds the field, the second
        /// lookup throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().BaseType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(owner)
                   ?? (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static Button Button(Form dialog, string name)
        {
            // Searches nested controls; Single throws when the name is missing or repeated, which
            // fails the test at once.
            return (Button)dialog.Controls.Find(name, true).Single();
        }

        /// <summary>Runs the action after the timer tick (it may open a modal dialog, which would stop the timer).</summary>
        private static bool Later(Control control, Action action)
        {
            // The action is posted to the message queue and runs after the dialog callback
            // returns, so a modal dialog it opens does not block the callback; true makes the step
            // count as done right away.
            control.BeginInvoke(action);
            return true;
        }

        /// <summary>The application names of the mapping grid.</summary>
        private static List<string> Rows(Form dialog)
        {
            // Rows not bound to a data row, such as the new-row line, give null and are dropped.
            return Find<DataGridView>(dialog).Single().Rows.Cast<DataGridViewRow>().Select(r => (r.DataBoundItem as DataRowView)?.Row["ServiceName"] as string)
                .Where(n => n != null).ToList();
        }

        private static bool SelectRow(Form dialog, string name)
        {
            var grid = Find<DataGridView>(dialog).Single();
            // Matched on the bound ServiceName column; without a match the step returns false and
            // is tried again on a later callback.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.DataBoundItem as DataRowView)?.Row["ServiceName"] as string == name);
            if (row == null)
                return false;
            // Cleared first so only this row is selected when Edit or Delete acts on the
            // selection.
            grid.ClearSelection();
            row.Selected = true;
            return true;
        }

        /// <summary>
        /// Answers the window's dialogs step by step (each step handles one dialog and returns true);
        /// a dialog left waiting for 10 s is closed so that the test fails instead of hanging.
        /// </summary>
        private sealed class Script : IDisposable
        {
            /// <summary>
            /// Tried strictly in order; a step either consumes the dialog and returns true or
            /// leaves it for later.
            /// </summary>
            private readonly Func<Form, bool>[] _steps;
            private readonly Dialogs _dialogs;
            /// <summary>
            /// Restarted after each step, so the 10 s limit counts from the last answered dialog,
            /// or from creation before the first.
            /// </summary>
            private readonly Stopwatch _idle = Stopwatch.StartNew();

            public Script(Window window, params Func<Form, bool>[] steps)
            {
                _steps = steps;
                _dialogs = new Dialogs(dialog =>
                {
                    // Only modal dialogs are answered; the traffic window itself and other
                    // modeless forms are skipped.
                    if (!dialog.Modal)
                        return;
                    // Each distinct message text, or type name, is recorded once, for failure
                    // messages and asserts.
                    if (!Shown.Contains(Dialogs.MessageText(dialog) ?? dialog.GetType().Name))
                        Shown.Add(Dialogs.MessageText(dialog) ?? dialog.GetType().Name);
                    // Once all steps are done, further dialogs are only recorded and closed after
                    // the idle limit.
                    if (Step < _steps.Length && _steps[Step](dialog))
                    {
                        Step++;
                        _idle.Restart();
                    }
                    else if (_idle.ElapsedMilliseconds > 10000)
                        dialog.Close();
                }, window.Form);
            }

            public int Step { get; private set; }
            public bool Done => Step == _steps.Length;
            public List<string> Shown { get; } = new List<string>();

            /// <summary>
            /// Disposing the Dialogs watcher stops the callbacks, so the script must be disposed
            /// only after the click it answers has returned.
            /// </summary>
            public void Dispose()
            {
                _dialogs.Dispose();
            }
        }

        /// <summary>A capture file opened as File › Open opens it, its tree filled.</summary>
        private sealed class Window : IDisposable
        {
            private readonly string _path;
            public readonly TrafficForm Form;

            /// <summary>The capture names port 80 "http", and port 1234 when a name is given.</summary>
            public Window(string name1234 = null)
            {
                // Three flows: 1234 → 80 and its reply 80 → 1234, plus 4444 → 5001, which has no
                // name.
                _path = CaptureFiles.Capture(NetFlowDatagrams.Flow("192.0.2.1", 1234, "127.0.0.1", 80, 6, 2, 3, 5000),
                                             NetFlowDatagrams.Flow("127.0.0.1", 80, "192.0.2.1", 1234, 6, 3, 2, 20000),
                                             NetFlowDatagrams.Flow("192.0.2.1", 4444, "192.0.2.3", 5001, 6, 2, 3, 300));
                // The store is disposed before the capture is opened, so the names are written
                // when the form reads them.
                using (var store = new AccessNetFlowDataStore(_path))
                {
                    var services = new NetFlowDS.ServicePortsTable();
                    services.AddServicePortsInfo(80, 6, "http");
                    if (name1234 != null)
                        services.AddServicePortsInfo(1234, 6, name1234);
                    store.ServicePortsDAL.AddServices(services);
                }
                FileHelper.OpenCaptureFile(_path);
                // The form just opened is taken as the last entry of the open traffic forms.
                Form = TrafficForm.TrafficForms.Last();
                // The condition given to Pump must come true within its limit of 10000, or the
                // test fails with this message.
                Assert.True(Pump(() => Form.Visible && Applications.FindPort(80, Protocol.TCP) != null && Applications.FindPort(1234, Protocol.TCP) != null, 10000), "the tree is not filled");
            }

            /// <summary>
            /// These properties search the form on each use, so they always return the controls it
            /// currently holds.
            /// </summary>
            public CategoryPaneView Tree => Find<CategoryPaneView>(Form).Single();
            public ApplicationsCategoryNode Applications => (ApplicationsCategoryNode)Tree.GetTopLevelNode(NetFlowDataCategory.Applications);
            public ControlTraffic.ControlTraffic In => Find<ControlTraffic.ControlTraffic>(Form).Single(c => c.Name == "controlTrafficIn");
            public ControlTraffic.ControlTraffic Out => Find<ControlTraffic.ControlTraffic>(Form).Single(c => c.Name == "controlTrafficOut");

            /// <summary>
            /// The category node is a TreeNode and the pane a TreeView, so selecting works like a
            /// click in the tree.
            /// </summary>
            public void Select(ICategoryNode node)
            {
                ((TreeView)Tree).SelectedNode = (TreeNode)node;
            }

            /// <summary>The grid's texts as the report and the user see them.</summary>
            public List<string> GridTexts(ControlTraffic.ControlTraffic chart)
            {
                // Flattens every row of the grid into its cells' displayed texts.
                return chart.GetGridEnumerator().SelectMany(r => r.Cast<ControlTraffic.CellItem>()).Select(c => c.DisplayText).ToList();
            }

            /// <summary>The menu item of the tool (or the toolbar button when it has no menu item).</summary>
            public ToolStripItem Item(string key)
            {
                // Tools are matched by the Key of the ToolBase in the item's Tag, in every strip
                // and drop-down; the menu item wins over a toolbar button, and First throws when
                // no item has the key.
                var items = Find<ToolStrip>(Form).SelectMany(s => All(s.Items)).Where(i => i.Tag is ToolBase && ((ToolBase)i.Tag).Key == key).ToList();
                return items.FirstOrDefault(i => i is ToolStripMenuItem) ?? items.First();
            }

            public void Click(string key)
            {
                Item(key).PerformClick();
            }

            /// <summary>Opens the tree's context menu and clicks its item.</summary>
            public void ContextClick(string key)
            {
                var menu = Tree.ContextMenuStrip;
                // Showing the menu raises its Opening event, so the items reflect the selected
                // node before Enabled and Available are read.
                menu.Show(Tree, new Point(1, 1));
                var item = All(menu.Items).Single(i => i.Tag is ToolBase && ((ToolBase)i.Tag).Key == key);
                menu.Close();
                // A hidden or disabled item fails the test instead of being clicked silently.
                Assert.True(item.Enabled && item.Available, key + " is not offered");
                item.PerformClick();
            }

            private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
            {
                // Depth first: each item is followed by all the items of its drop-down.
                foreach (ToolStripItem item in items)
                {
                    yield return item;
                    if (item is ToolStripDropDownItem)
                        foreach (var child in All(((ToolStripDropDownItem)item).DropDownItems))
                            yield return child;
                }
            }

            public void Dispose()
            {
                // The capture file is deleted even when closing or disposing the form throws.
                try
                {
                    Form.Close();
                    Form.Dispose();
                }
                finally
                {
                    File.Delete(_path);
                }
            }
        }
    }
}
