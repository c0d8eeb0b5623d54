/*
 * Drives the WinForms traffic control on a shown form and checks what it renders. RunOnUiThread
 * builds an 800 × 600 form that the control fills, shows it, pumps messages and then hands the
 * control to one test. Tests fill the control from ChartTable and GridTable. They find the inner
 * DataGridView, UltraChart or UltraButton with a depth-first search, and they check grid text,
 * chart pixels, label rendering, image export, clipboard copy and the close event. ProtocolNames
 * acts as both a display filter and a legend filter, and its text depends on the protocol cell of
 * a row.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ControlTraffic;
using Infragistics.UltraChart.Resources;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinChart;
using ValteMex.Common.Utility;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// The traffic control as 006's traffic window uses it: hosted on a shown form, given a chart
    /// table (time rows, one traffic column per application) and a grid table (one row per
    /// application), with display and legend filters, units, report export and the close button.
    /// </summary>
    public class ControlTrafficTests
    {
        private const byte Tcp = 6;

        /// <summary>
        /// Runs the test on the tests' one UI thread: the clipboard stays owned by a live thread, so
        /// later windows are not kept waiting on it.
        /// </summary>
        private static void RunOnUiThread(Action<ControlTraffic.ControlTraffic> test)
        {
            UiTest.Ui(() =>
            {
                using (var form = new Form { Size = new Size(800, 600) })
                {
                    var control = new ControlTraffic.ControlTraffic { Dock = DockStyle.Fill };
                    form.Controls.Add(control);
                    // Showing the form and pumping messages before the test creates the handles
                    // and layout that grid and chart checks depend on.
                    form.Show();
                    Application.DoEvents();
                    test(control);
                }
            });
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                // A child is tested before its own descendants, so the first match in control
                // order is returned. If nothing matches anywhere, the result is null.
                T found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static DataTable ChartTable(int rows)
        {
            var table = new DataTable();
            table.Columns.Add("Time", typeof(DateTime));
            table.Columns.Add("80", typeof(long));
            table.Columns.Add("53", typeof(long));
            for (int i = 0; i < rows; i++)
                table.Rows.Add(new DateTime(2024, 1, 1, 10, i, 0), 1000L * (i + 1), 50L + i);
            return table;
        }

        private static DataTable GridTable()
        {
            var table = new DataTable();
            table.Columns.Add("Application", typeof(int));
            table.Columns.Add("Protocol", typeof(byte));
            table.Columns.Add("Traffic", typeof(double));
            // The two Traffic shares, 75.5 and 24.5, add up to 100.
            table.Rows.Add(80, Tcp, 75.5);
            table.Rows.Add(53, (byte)17, 24.5);
            return table;
        }

        private static string ShownText(DataGridView grid, int row, string column)
        {
            // FormattedValue gives the text after formatting and display filters, not the bound
            // value.
            return Convert.ToString(grid.Rows[row].Cells[column].FormattedValue);
        }

        /// <summary>Counts pixels in clear colours: the lines, not the black, grey and white frame.</summary>
        private static int LinePixels(Image image)
        {
            var bitmap = (Bitmap)image;
            int count = 0;
            // Samples every second pixel in both directions. A pixel counts when its largest and
            // smallest channels differ by more than 60. Pure red (255, 0, 0) differs by 255, while
            // grey (128, 128, 128) differs by 0.
            for (int x = 0; x < bitmap.Width; x += 2)
                for (int y = 0; y < bitmap.Height; y += 2)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 60)
                        count++;
                }
            return count;
        }

        private static string YAxisLabel(ControlTraffic.ControlTraffic control, double value)
        {
            UltraChart chart = Find<UltraChart>(control);
            // The axis format string has the form "<TOKEN>". The token without its brackets is the
            // key of the label renderer in LabelHash.
            string token = chart.Axis.Y.Labels.ItemFormatString.Trim('<', '>');
            return ((IRenderLabel)chart.LabelHash[token]).ToString(new Hashtable { { "DATA_VALUE", value } });
        }

        [Fact]
        public void SetDataShowsTheGridRowsAndChartLinesInThePickedUnits()
        {
            RunOnUiThread(control =>
            {
                DataTable grid = GridTable();
                control.SetData(ChartTable(30), grid);
                Application.DoEvents();

                DataGridView view = Find<DataGridView>(control);
                Assert.Equal(2, view.Rows.Count);
                Assert.Equal("80", ShownText(view, 0, "Application"));
                Assert.Equal(DataGridViewContentAlignment.MiddleRight, view.Columns["Traffic"].DefaultCellStyle.Alignment);
                Assert.True(LinePixels(control.ChartImage) > 50);

                control.UnitDisplay = UnitType.Kilobits;
                // 1000 bytes shown in kilobits is 8000 bits, which is "8 Kb". The same 1000 bytes
                // in kilobytes is "1 KB".
                Assert.Equal("8 Kb", YAxisLabel(control, 1000));
                control.UnitDisplay = UnitType.KBytes;
                Assert.Equal("1 KB", YAxisLabel(control, 1000));

                // A batch holds back changes of the data until it ends, also after SetData.
                control.SuspendDataBinding();
                grid.Rows.Add(443, Tcp, 1.0);
                Application.DoEvents();
                Assert.Equal(2, view.Rows.Count);
                control.ResumeDataBinding();
                // Ending the batch applies the held-back row, so the grid reaches three rows.
                Assert.Equal(3, view.Rows.Count);

                // Cleared and filled again, with no rows in the chart.
                control.Clear();
                // An empty chart table must draw no coloured line pixels, while the new grid table
                // still shows its two rows.
                control.SetData(ChartTable(0), GridTable());
                Application.DoEvents();
                Assert.Equal(2, view.Rows.Count);
                Assert.Equal(0, LinePixels(control.ChartImage));
            });
        }

        private sealed class ProtocolNames : IDisplayDataFilter, ILabelFilter<string>
        {
            /// <summary>
            /// Returns true only when the cell value is a byte. The text chosen is "Tcp" when the
            /// row's Protocol cell is 6 and "Udp" otherwise.
            /// </summary>
            public bool Convert(IDataRow row, object value, out object result)
            {
                // The text depends on the row: the protocol cell of the same row.
                result = row.GetCellValue<byte>(row.IndexOfCell("Protocol")) == Tcp ? "Tcp" : "Udp";
                return value is byte;
            }

            /// <summary>
            /// The filter ID is also the legend token, so the format string becomes
            /// "&lt;PROTOCOL_NAME&gt;".
            /// </summary>
            public string FilterID => "PROTOCOL_NAME";

            public string GetDisplayText(string inText, object row)
            {
                // With a row, the row's protocol is appended, for example "80/6". Without a row,
                // the next overload appends "/?".
                return inText + "/" + ((DataRowView)row)["Protocol"];
            }

            public string GetDisplayText(string inText)
            {
                return inText + "/?";
            }
        }

        [Fact]
        public void DisplayFilterGivesColumnTextAndLegendFilterGivesChartLabels()
        {
            RunOnUiThread(control =>
            {
                var filter = new ProtocolNames();
                control.SetDisplayFilter("Protocol", filter);
                control.SetData(ChartTable(5), GridTable());
                DataGridView view = Find<DataGridView>(control);
                Assert.Equal("Tcp", ShownText(view, 0, "Protocol"));
                Assert.Equal("Udp", ShownText(view, 1, "Protocol"));

                control.RemoveDisplayFilter("Protocol");
                // After the filter is removed, the raw byte value shows again.
                Assert.Equal("6", ShownText(view, 0, "Protocol"));

                control.SetLegendFilter(filter);
                UltraChart chart = Find<UltraChart>(control);
                Assert.Equal("<PROTOCOL_NAME>", chart.Legend.FormatString);
                var legend = (IRenderLabel)chart.LabelHash["PROTOCOL_NAME"];
                // With DATA_ROW set to 0, the renderer reads grid row 0, whose protocol is 6.
                // Without DATA_ROW, the overload without a row is used.
                Assert.Equal("80/6", legend.ToString(new Hashtable { { "ITEM_LABEL", "80" }, { "DATA_ROW", 0 } }));
                Assert.Equal("53/?", legend.ToString(new Hashtable { { "ITEM_LABEL", "53" } }));

                control.ClearLegendFilter();
                // Clearing the filter restores the default item label and removes the renderer
                // from LabelHash.
                Assert.Equal("<ITEM_LABEL>", chart.Legend.FormatString);
                Assert.False(chart.LabelHash.ContainsKey("PROTOCOL_NAME"));
            });
        }

        [Fact]
        public void ChartImageCopySaveAndGridRowsServeTheReport()
        {
            RunOnUiThread(control =>
            {
                control.SetDisplayFilter("Protocol", new ProtocolNames());
                control.SetData(ChartTable(10), GridTable());

                using (Image image = control.GetChartImage(new Size(620, 320)))
                {
                    // The image must have the requested 620 × 320 size, not the size of the chart
                    // on the form.
                    Assert.Equal(new Size(620, 320), image.Size);
                    Assert.True(LinePixels(image) > 50);
                }

                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
                try
                {
                    control.SaveChartImage(path, ImageFormat.Jpeg);
                    using (Image saved = Image.FromFile(path))
                    {
                        Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
                        // The saved JPEG is expected to keep the 620 × 320 size requested earlier.
                        Assert.Equal(new Size(620, 320), saved.Size);
                    }
                }
                finally
                {
                    File.Delete(path);
                }

                // 006 copies after its chart selection dialog, when the chart need not have focus.
                Clipboard.Clear();
                control.DoCopy();
                Assert.True(Clipboard.ContainsImage());

                // From the focused grid, an empty cell (the unbound last column) copies nothing.
                DataGridView view = Find<DataGridView>(control);
                view.Focus();
                // The current cell is set to the last column, which the existing comment above
                // calls the unbound empty one.
                view.CurrentCell = view.Rows[0].Cells[view.Columns.Count - 1];
                control.DoCopy();
                // Nothing was copied from the empty cell, so the image from the earlier copy stays
                // on the clipboard.
                Assert.True(Clipboard.ContainsImage());

                var rows = control.GetGridEnumerator()
                    .Select(r => new { r.CellType, Cells = r.Select(c => c.DisplayText).ToArray() }).ToList();
                // The enumerator gives one header row and then the two data rows.
                Assert.Equal(3, rows.Count);
                Assert.Equal(GridEntityType.Header, rows[0].CellType);
                Assert.Equal(new[] { "Application", "Protocol", "Traffic" }, rows[0].Cells.Take(3));
                Assert.Equal(GridEntityType.Data, rows[1].CellType);
                // The Protocol cell shows the display filter's text. The Traffic cell is formatted
                // in the current culture, for example "75.5" or "75,5".
                Assert.Equal(new[] { "80", "Tcp", 75.5.ToString(CultureInfo.CurrentCulture) }, rows[1].Cells.Take(3));
            });
        }

        [Fact]
        public void CloseButtonRaisesCloseButtonClicked()
        {
            RunOnUiThread(control =>
            {
                int clicks = 0;
                control.CloseButtonClicked += (sender, e) => clicks++;
                // The first UltraButton found depth-first is taken to be the close button. One
                // PerformClick must raise the event exactly once.
                Find<UltraButton>(control).PerformClick();
                Assert.Equal(1, clicks);
            });
        }
    }
}
