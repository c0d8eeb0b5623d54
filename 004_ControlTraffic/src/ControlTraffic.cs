/*
 * A Windows Forms user control that shows traffic data as an Infragistics line chart above a grid,
 * both filled from two DataTables passed to SetData. One BytesEditorDataFilter is shared by the
 * grid's unit-column editor and the Y-axis label renderer, so a single unit setting drives both.
 * Per-column display filters are kept in a dictionary and re-applied whenever the grid raises
 * InitializeLayout after binding. The chart sits in an inner panel at least 600x300 in size, and
 * scrollbars shift that panel inside an outer panel when the control is smaller. The mouse wheel
 * scrolls or zooms the Y axis, and copy, print and image export hide the chart's scroll scales
 * while rendering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ValteMex.Common.Utility;

namespace ControlTraffic
{
    public class ControlTraffic : UserControl, ITrafficControlView
    {
        #region Constructors
        /// <summary>
        /// Order matters here: the data filter must exist before the editor and the Y-axis renderer
        /// that both hold it, and _unitDisplay has already taken its initializer value, Automatic,
        /// before this body runs.
        /// </summary>
        public ControlTraffic()
        {
            InitializeComponent();

            _columnFilters = new Dictionary<string, EditorDataFilter>();

            _dataFilter = new BytesEditorDataFilter(_unitDisplay);

            _displayEditor = new EditorWithText();

            _displayEditor.DataFilter = _dataFilter;

            CreateYAxisFilter(_dataFilter);

            TrafficChart.ChartType = ChartType.LineChart;

            TrafficChart.Data.SwapRowsAndColumns = true;

            // Initialize chart settings
            TrafficChart.Axis.X.ScrollScale.Scale = 0.9;

            // OnLoad later replaces Percentage with Smart, so this tick style only holds until the
            // control loads.
            TrafficChart.Axis.X.TickmarkStyle = AxisTickStyle.Percentage;

            TrafficChart.Axis.X.TickmarkIntervalType = AxisIntervalType.Minutes;
            TrafficChart.Axis.X.TickmarkInterval = 1;
            TrafficChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL:hh:mm:ss>";
            TrafficChart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.Custom;

            // A logarithmic Y axis keeps small and very large byte counts readable on one chart.
            TrafficChart.Axis.Y.NumericAxisType = NumericAxisType.Logarithmic;

            TrafficChart.AreaChart.NullHandling = NullHandling.Zero;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the filters and chart settings exist before
        /// any data is bound.
        /// </summary>
        public ControlTraffic(DataTable dtChartTable, DataTable dtGridTable) : this()
        {
            SetData(dtChartTable, dtGridTable);
        }

        /// <summary>
        /// The grid raises this on each new binding with fresh column objects, so alignment and
        /// stored display filters are re-applied here.
        /// </summary>
        private void TrafficGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            SetupColumns();
        }

        #endregion

        #region Properties

        [Description("Title text of the control")]
        public string Title
        {
            get => ultraGroupBox1.Text;
            set => ultraGroupBox1.Text = value;
        }

        [Description("The icon image used for this control")]
        public Image IconImage
        {
            get => (Image)ultraGroupBox1.HeaderAppearance.Image;
            set => ultraGroupBox1.HeaderAppearance.Image = value;
        }

        [Description("The text of the chart title")]
        public string ChartTitle
        {
            get => TrafficChart.TitleTop.Text;
            set => TrafficChart.TitleTop.Text = value;
        }

        /// <summary>
        /// True when either child has focus; DoCopy checks the grid alone to choose between copying
        /// a cell and copying the chart.
        /// </summary>
        public override bool Focused => TrafficGrid.Focused || TrafficChart.Focused;

        public string UnitColumn
        {
            get => _unitColumn;
            // Setting a column that is not yet in the grid is kept and takes effect when
            // SetGridData next calls SetDataFilter.
            set
            {
                _unitColumn = value;
                SetDataFilter();
            }
        }

        public UnitType UnitDisplay
        {
            get => _dataFilter.Units;
            // Refreshing with FireInitializeRow makes every row redraw its cells through the
            // changed filter. The _unitDisplay field is not updated.
            set
            {
                _dataFilter.Units = value;
                TrafficGrid.Rows.Refresh(RefreshRow.FireInitializeRow);
            }
        }

        [Description("Distance of the splitter")]
        public int SplitterDistance
        {
            get => splitContainer.SplitterDistance;
            // SplitContainer throws for a distance outside its allowed range; the empty catch
            // drops such a value and leaves the splitter where it was.
            set
            {
                try
                {
                    splitContainer.SplitterDistance = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Computed from the chart on each read, so it is hidden from designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ChartImage => TrafficChart.Image;

        #endregion

        /// <summary>
        /// Raised with this control as sender and EventArgs.Empty when the close button is clicked.
        /// </summary>
        public event EventHandler CloseButtonClicked;

        public bool CloseButtonVisible
        {
            get => CloseButton.Visible;
            set => CloseButton.Visible = value;
        }

        #region Filter setups

        /// <summary>
        /// Key of the grid column that gets the unit-aware editor; null or empty means no column
        /// gets it.
        /// </summary>
        private string _unitColumn;
        /// <summary>
        /// One editor instance, attached again each time the unit column is rebuilt by a new
        /// binding.
        /// </summary>
        private readonly EditorWithText _displayEditor;

        /// <summary>
        /// Keyed by column key and kept across rebinding, so filters registered before data arrives
        /// still reach their columns.
        /// </summary>
        private readonly Dictionary<string, EditorDataFilter> _columnFilters;
        
        /// <summary>
        /// Non-null once the extra "dummy" column has been added to the current layout; Clear
        /// resets it so the next binding adds it again.
        /// </summary>
        private UltraGridColumn _dummyColumn;
        private LabelRenderer<double> _yAxisLabelRender;
        private LabelRenderer<string> _legendRenderer;
        /// <summary>
        /// Read only once, in the constructor, to seed the shared filter's units.
        /// </summary>
        private UnitType _unitDisplay = UnitType.Automatic;
        /// <summary>
        /// Shared by _displayEditor and the Y-axis label filter, so its Units value governs grid
        /// cells and axis labels alike.
        /// </summary>
        private BytesEditorDataFilter _dataFilter;

        /// <summary>
        /// LabelHash is created on first use. Entries are keyed by id, so registering the same id
        /// again replaces the earlier renderer.
        /// </summary>
        private void AddRenderer(string id, IRenderLabel renderer)
        {
            if (TrafficChart.LabelHash == null)
            {
                TrafficChart.LabelHash = new Hashtable();
            }
            TrafficChart.LabelHash[id] = renderer;
        }

        /// <summary>
        /// The Y-axis renderer is built once here, but the axis only switches to it in
        /// SetYAxisFilter after chart data has been bound.
        /// </summary>
        private void CreateYAxisFilter(BytesEditorDataFilter dataFilter)
        {

            var filter = new TrafficAxisLabelFilter(TrafficChart.Axis.Y.Labels, dataFilter);
            _yAxisLabelRender = new LabelRenderer<double>("DATA_VALUE", filter, TrafficGrid);
            AddRenderer(filter.FilterID, _yAxisLabelRender);
        }
        /// <summary>
        /// Replaces the designer's "&lt;DATA_VALUE:00.##&gt;" format with the renderer's token;
        /// SetDirty makes the chart rebuild its labels.
        /// </summary>
        private void SetYAxisFilter()
        {
            TrafficChart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.Custom;
            TrafficChart.Axis.Y.Labels.ItemFormatString = string.Format("<{0}>", _yAxisLabelRender.ID);
            TrafficChart.Axis.Y.Labels.SetDirty(true);
        }

        /// <summary>
        /// Any earlier legend renderer is removed first, so at most one is ever registered.
        /// </summary>
        public void SetLegendFilter(ILabelFilter<string> filter)
        {
            ClearLegendFilter();
            _legendRenderer = new LabelRenderer<string>("ITEM_LABEL", filter, TrafficGrid);
            AddRenderer(_legendRenderer.ID, _legendRenderer);
            TrafficChart.Legend.FormatString = string.Format("<{0}>", _legendRenderer.ID);
            TrafficChart.Legend.SetDirty(true);
        }

        /// <summary>
        /// Does nothing when no legend filter is set; otherwise it restores the plain
        /// "&lt;ITEM_LABEL&gt;" legend format.
        /// </summary>
        public void ClearLegendFilter()
        {
            if (_legendRenderer != null)
            {
                TrafficChart.LabelHash.Remove(_legendRenderer.ID);
                TrafficChart.Legend.FormatString = "<ITEM_LABEL>";
                _legendRenderer = null;
            }
        }

        /// <summary>
        /// Clears all display formats
        /// </summary>
        public void ClearDisplayFilters()
        {
            //  Clear the column editors.
            foreach (UltraGridColumn column in TrafficGrid.DisplayLayout.Bands[0].Columns)
            {
                // Only columns that hold a registered filter lose their editor; the unit column's
                // shared editor stays unless that column was also registered.
                if (_columnFilters.ContainsKey(column.Key))
                {
                    column.Editor = null;
                }                
            }

            _columnFilters.Clear();
        }

        public void RemoveDisplayFilter(string columnName)
        {
            // The column's editor goes with the filter, as in ClearDisplayFilters.
            int index = TrafficGrid.DisplayLayout.Bands[0].Columns.IndexOf(columnName);
            // The index is taken before removal. An unknown name or a column missing from the grid
            // leaves the grid unchanged, because IndexOf returns -1 for a missing key.
            if (_columnFilters.Remove(columnName) && index >= 0)
                TrafficGrid.DisplayLayout.Bands[0].Columns[index].Editor = null;
        }

        /// <summary>
        /// Adds filter for the display to particular column
        /// </summary>
        /// <param name="columnName">Key of the column</param>
        /// <param name="filter">Display filter</param>
        public void SetDisplayFilter(string columnName, IDisplayDataFilter filter)
        {
            // A later call for the same column replaces the stored filter. If the column is not
            // bound yet, SetupColumns applies it on the next InitializeLayout, for example a
            // filter set for "Bytes" before the table with that column is bound.
            EditorDataFilter dataFilter = new EditorDataFilter(filter);
            
            _columnFilters[columnName] = (dataFilter);
            
            //  apply the filter to the column if it exists
            int index = TrafficGrid.DisplayLayout.Bands[0].Columns.IndexOf(columnName);
            if (index >= 0)
            {
                UltraGridColumn column = TrafficGrid.DisplayLayout.Bands[0].Columns[index];
                dataFilter.ApplyTo(column);
            }
        }

        /// <summary>
        /// Runs on every InitializeLayout, so it has to work again on each new set of column
        /// objects.
        /// </summary>
        private void SetupColumns()
        {
            //  iterate over columns, apply editors as necessary.
            foreach (UltraGridColumn column in TrafficGrid.DisplayLayout.Bands[0].Columns)
            {
                //  right align numeric columns
                if (IsNumericColumn(column))
                {
                    column.CellAppearance.TextHAlign = HAlign.Right;
                    column.Header.Appearance.TextHAlign = HAlign.Right;                   
                }

                if (_columnFilters.ContainsKey(column.Key))
                {
                    _columnFilters[column.Key].ApplyTo(column);
                }
            }
        }

        /// <summary>
        /// Only these six types count; a column of any other type, such as decimal, keeps its
        /// default alignment.
        /// </summary>
        private static bool IsNumericColumn(UltraGridColumn column)
        {
            Type type = column.DataType;
            return type == typeof(int) ||
                   type == typeof(uint) ||
                   type == typeof(short) ||
                   type == typeof(ushort) ||
                   type == typeof(double) ||
                   type == typeof(long);
        }
        #endregion

        #region Data

        /// <summary>
        /// The chart is bound first, then the grid; each half handles its own empty or first-time
        /// case.
        /// </summary>
        public void SetData(DataTable chart, DataTable table)
        {
            SetChartData(chart);
            SetGridData(table);
        }

        /// <summary>
        /// With no rows, the chart is unbound and shows the empty-chart text instead of a blank
        /// axis.
        /// </summary>
        private void SetChartData(DataTable chart)
        {
            if (chart.Rows.Count > 0)
            {
                TrafficChart.DataSource = chart;
                TrafficChart.DataBind();
                SetYAxisFilter();
            }
            else
            {
                TrafficChart.EmptyChartText = "No data available for specified timeframe";
                TrafficChart.DataSource = null;
            }
            // Shows about 20 points per view: 40 rows give 0.5, 10 rows give 2, clamped to 1, and
            // 0 rows give double infinity, also clamped to 1.
            double scale = 20d/chart.Rows.Count;
            TrafficChart.Axis.X.ScrollScale.Scale = Math.Min(1, scale);
            // The X range is Custom in the designer, so it must end at the last row index, for
            // example 39 for 40 rows, or -1 when there are none.
            TrafficChart.Axis.X.RangeMax = chart.Rows.Count - 1;
        }

        /// <summary>
        /// Row synchronization is suspended while the data source changes and is resumed in
        /// finally, so it is restored even if binding throws.
        /// </summary>
        private void SetGridData(DataTable table)
        {
            TrafficGrid.SuspendRowSynchronization();
            bool forceColumnResize = false;
            try
            {
                // A null data source means first binding, or the first binding after Clear; only
                // then are columns auto-sized.
                if (TrafficGrid.DataSource == null)
                {
                    forceColumnResize = true;
                }
                TrafficGrid.DataSource = table;
                if (_dummyColumn == null)
                    _dummyColumn = TrafficGrid.DisplayLayout.Bands[0].Columns.Add("dummy", String.Empty);
            }
            finally
            {
                TrafficGrid.ResumeRowSynchronization();
            }
            // Called after the new columns exist, so the shared unit editor lands on the rebuilt
            // unit column.
            SetDataFilter();

            if (forceColumnResize)
            {
                // Each column, including the dummy one, is auto-sized once; later rebinds keep
                // whatever widths the user set.
                foreach (UltraGridColumn uc in TrafficGrid.DisplayLayout.Bands[0].Columns)
                {
                    uc.PerformAutoResize(PerformAutoSizeType.None, true);
                }
            }

        }

        /// <summary>
        /// Safe to call at any time: it returns quietly until both a unit column name and a
        /// matching grid column exist.
        /// </summary>
        private void SetDataFilter() 
        {
            if (string.IsNullOrEmpty(_unitColumn))
            {
                return;
            }
            var columnIndex = TrafficGrid.DisplayLayout.Bands[0].Columns.IndexOf(_unitColumn);
            if (columnIndex < 0)
            {
                //  data does not exist yet.
                return;
            }

            // retrieve the column.
            var column = TrafficGrid.DisplayLayout.Bands[0].Columns[columnIndex];

            // apply the filter.
            column.Editor = _displayEditor;
        }

        /// <summary>
        /// Each call returns a new enumerator over the grid's current rows.
        /// </summary>
        public IEnumerable<RowItem> GetGridEnumerator()
        {
            return new UltraGridEnumerator(TrafficGrid);
        }

        #endregion

        /// <summary>
        /// Must be paired with ResumeDataBinding, as SetGridData does in its try/finally.
        /// </summary>
        public void SuspendDataBinding()
        {
            TrafficGrid.SuspendRowSynchronization();
        }
        public void ResumeDataBinding()
        {
            TrafficGrid.ResumeRowSynchronization();
        }

        /// <summary>
        /// Clearing the dummy-column reference and the grid source makes the next SetGridData
        /// behave as a first binding.
        /// </summary>
        public void Clear()
        {
            _dummyColumn = null;
            TrafficGrid.DataSource = null;
            TrafficChart.Data.DataSource = null;
        }

        /// <summary>
        /// An active cell in the focused grid is copied as text; in every other case the chart is
        /// copied as an image.
        /// </summary>
        public void DoCopy()
        {
            if (TrafficGrid.Focused && TrafficGrid.ActiveCell != null)
            {
                // Clipboard.SetText refuses an empty text: an empty cell has nothing to copy.
                if (!string.IsNullOrEmpty(TrafficGrid.ActiveCell.Text))
                    Clipboard.SetText(TrafficGrid.ActiveCell.Text);
            }
            else
            {
                // The scroll scales are hidden so they do not appear in the copied image, then
                // shown again.
                TrafficChart.Axis.X.ScrollScale.Visible = false;
                TrafficChart.Axis.Y.ScrollScale.Visible = false;
                TrafficChart.CopyToClipboard();
                TrafficChart.Axis.X.ScrollScale.Visible = true;
                TrafficChart.Axis.Y.ScrollScale.Visible = true;
            }
        }

        /// <summary>
        /// Settings are reasserted, scroll panels are sized and the wheel handler is attached
        /// before base.OnLoad raises Load to subscribers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // reinitialize chart regardless
            TrafficChart.Axis.X.TickmarkIntervalType = AxisIntervalType.Minutes;
            TrafficChart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            TrafficChart.AreaChart.NullHandling = NullHandling.Zero;

            InitializeScrollBars();

            if (SystemInformation.MouseWheelPresent)
            {
                TrafficChart.MouseWheel += Chart_MouseWheel;
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Acts only on the Y axis. Without Ctrl it scrolls, and with Ctrl it zooms.
        /// </summary>
        private void Chart_MouseWheel(object sender, MouseEventArgs e)
        {
            var scrollScale = TrafficChart.Axis.Y.ScrollScale;
            var scale = scrollScale.Scale;

            // Integer division turns one standard notch of 120 into 1; a partial delta below 120
            // gives 0 and changes nothing.
            int delta = e.Delta/120;
            if ((ModifierKeys & Keys.Control) == 0)
            {
                // scrolling
                if (scale < 1)
                {
                    // The step is proportional to the visible fraction: at scale 0.5 one notch
                    // moves the scroll by 0.1, and the result is clamped to 0..1. At full scale,
                    // 1, there is nothing to scroll.
                    var scroll = scrollScale.Scroll + (delta*scale/5);

                    if (scroll < 0) scroll = 0;
                    else if (scroll > 1) scroll = 1;
                    scrollScale.Scroll = scroll;
                }
            }
            else
            {
                // zooming
                var factor = Math.Pow(0.8, Math.Abs(delta));
                // factor is 0.8 to the power of the notch count. A wheel-down notch shrinks the
                // visible fraction (0.5 becomes 0.4); a wheel-up notch grows it (0.5 becomes
                // 0.625, two notches give 0.78125), capped at 1.
                double newScale;
                if (delta < 0)
                {
                    newScale = scale*factor;
                }
                else
                {
                    newScale = scale/factor;
                }
                if (newScale > 1)
                {
                    newScale = 1;
                }

                scrollScale.Scale = newScale;
            }
        }

        #region Events

        void CloseButton_Click(object sender, EventArgs e)
        {
            RaiseCloseButtonClicked();
        }

        /// <summary>
        /// With no subscribers the click has no effect.
        /// </summary>
        private void RaiseCloseButtonClicked()
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Moving the inner panel left by the scroll value slides the chart inside the clipping
        /// outer panel.
        /// </summary>
        void usbHorizontal_Scroll(object sender, ScrollEventArgs e)
        {
            var scroll = sender as Infragistics.Win.UltraWinScrollBar.UltraScrollBar;
            pnlInner.Left = -scroll.Value;
        }

        void usbVertical_Scroll(object sender, ScrollEventArgs e)
        {
            var scroll = sender as Infragistics.Win.UltraWinScrollBar.UltraScrollBar;
            pnlInner.Top = -scroll.Value;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InitializeScrollBars();
        }

        private void SpliPanelChart_SizeChanged(object sender, EventArgs e)
        {
            InitializeScrollBars();
        }

        /// <summary>
        /// The scrollbars are set up first because their visibility decides whether the inner panel
        /// fills the outer one or keeps its fixed 600x300 size.
        /// </summary>
        private void InitializeScrollBars()
        {
            InitializeHorizontalScrollBar();
            InitializeVerticalScrollBar();

            if (!usbHorizontal.Visible)
            {
                pnlInner.Width = pnlOuter.Width;
                pnlInner.Left = pnlOuter.Left;
            }
            else
            {
                pnlInner.Width = 600;
                // The offset follows the current scroll value so a resize does not jump the view
                // back to the left edge.
                pnlInner.Left = -usbHorizontal.Value;
            }

            // The vertical bar's visibility is read from the panel that holds it together with the
            // corner panel.
            if (!pnlVScrollBar.Visible)
            {
                pnlInner.Height = pnlOuter.Height;
                pnlInner.Top = pnlOuter.Top;
            }
            else
            {
                pnlInner.Height = 300;
                pnlInner.Top = -usbVertical.Value;
            }
        }

        /// <summary>
        /// Scrolling starts below 600 pixels, the inner panel's width. With the designer sizes,
        /// outer 412 and inner 600, max is 188, the small change is 1 and the large change is 412.
        /// </summary>
        private void InitializeHorizontalScrollBar()
        {
            var min = 0;
            int max;

            if (pnlOuter.Width < 600)
            {
                max = pnlInner.Width - pnlOuter.Width;
                usbHorizontal.Visible = true;
                // The corner panel is shown with the horizontal bar and fills the square where the
                // two bars meet.
                pnlCork.Visible = true;
            }
            else
            {
                max = 0;
                usbHorizontal.Visible = false;
                pnlCork.Visible = false;
            }
            var smallChange = Math.Max(max / 100, 1);
            var largeChange = Math.Abs(pnlOuter.Width);

            // A negative range is raised to 0 so Initialize always receives min no greater than
            // max.
            if (max < min)
                max = min;
            usbHorizontal.Initialize(min, max, smallChange, largeChange);
            usbHorizontal.AutoDisable = true;
        }

        /// <summary>
        /// Mirrors the horizontal setup with a 300-pixel threshold, but hides the whole panel
        /// holding the bar and the corner.
        /// </summary>
        private void InitializeVerticalScrollBar()
        {
            var min = 0;
            int max;

            if (pnlOuter.Height < 300)
            {
                max = pnlInner.Height - pnlOuter.Height;
                pnlVScrollBar.Visible = true;
            }
            else
            {
                max = 0;
                pnlVScrollBar.Visible = false;
            }
            var smallChange = Math.Max(max / 100, 1);
            var largeChange = Math.Abs(pnlOuter.Height);

            if (max < min)
                max = min;
            usbVertical.Initialize(min, max, smallChange, largeChange);
        }

        #endregion Events

        public void PrintGraph(PrinterSettings printerSettings)
        {
            // The page settings are derived from the same printer settings so both describe one
            // printer.
            var pageSettings = new PageSettings(printerSettings);
            TrafficChart.PrintChart(printerSettings, pageSettings);
        }

        /// <summary>
        /// Returns an image of the chart of the specified size.
        /// </summary>
        public Image GetChartImage(Size size)
        {
            // The stream is left open because an Image from Image.FromStream needs its stream for
            // its whole lifetime. The caller owns the returned image.
            var ms = new MemoryStream();
            var resolution = new SizeF(96, 96);
            TrafficChart.Axis.X.ScrollScale.Visible = false;
            TrafficChart.Axis.Y.ScrollScale.Visible = false;
            TrafficChart.SaveTo(ms, ImageFormat.Png, size, resolution);
            TrafficChart.Axis.X.ScrollScale.Visible = true;
            TrafficChart.Axis.Y.ScrollScale.Visible = true;
            var result = Image.FromStream(ms);
            
            return result;
        }

        /// <summary>
        /// Saves a graph of the chart using the specified filePath extension must match format
        /// </summary>
        /// <param name="filePath">Path of the file to save</param>
        /// <param name="format">The image format to use for the file, such as Gif, Jpeg or Png</param>
        public void SaveChartImage(string filePath, ImageFormat format)
        {
            // A fixed 620x320 image is rendered whatever the control's current size is.
            var size = new Size(620, 320);
            using (var chartImage = GetChartImage(size))
            {
                if (format == ImageFormat.Jpeg)
                {
                    // JPEG uses an explicit quality of 100 through the encoder found by MIME type;
                    // other formats use GDI+ defaults.
                    var eps = new EncoderParameters(1);
                    eps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, long.Parse("100", System.Globalization.NumberFormatInfo.InvariantInfo));
                    var jpegCodec = GetEncoder("image/jpeg");
                    chartImage.Save(filePath, jpegCodec, eps);
                }
                else
                {
                    chartImage.Save(filePath, format);
                }
            }
        }

        /// <summary>
        /// Returns the first installed encoder whose MIME type matches exactly, or null when none
        /// does.
        /// </summary>
        private static ImageCodecInfo GetEncoder(string mimeType)
        {
            var encoders = ImageCodecInfo.GetImageEncoders();
            foreach (var encoder in encoders)
            {
                if (string.Compare(encoder.MimeType, mimeType, StringComparison.InvariantCulture) == 0)
                {
                    return encoder;
                }
            }
            return null;
        }

        /// <summary>
        /// Saves graph of the chart using the specified filePath.
        /// The graph will be saved as an image as specified by <see cref="RenderingType"/>
        /// </summary>
        /// <param name="filePath">Path of the file to save</param>
        /// <param name="renderingType">Type of image to render</param>
        public void SaveChartImage(string filePath, RenderingType renderingType)
        {
            // FileMode.Create overwrites an existing file. The chart writes straight to the file
            // through its own renderer for that type, not the fixed-size bitmap path.
            using (var fileStream = File.Open(filePath, FileMode.Create, FileAccess.ReadWrite))
            {
                TrafficChart.Axis.X.ScrollScale.Visible = false;
                TrafficChart.Axis.Y.ScrollScale.Visible = false;
                TrafficChart.SaveTo(fileStream, renderingType);
                TrafficChart.Axis.X.ScrollScale.Visible = true;
                TrafficChart.Axis.Y.ScrollScale.Visible = true;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel SplitterPanel;
        private Infragistics.Win.UltraWinGrid.UltraGrid TrafficGrid;
        private System.Windows.Forms.Panel pnlScrollContainer;
        private Infragistics.Win.UltraWinScrollBar.UltraScrollBar usbHorizontal;
        /// <summary>
        /// Holds the vertical scrollbar and the corner panel, and is shown or hidden as one unit.
        /// </summary>
        private System.Windows.Forms.Panel pnlVScrollBar;
        /// <summary>
        /// Docked to fill, it clips pnlInner; its size is what the scrollbar thresholds compare
        /// against.
        /// </summary>
        private System.Windows.Forms.Panel pnlOuter;
        /// <summary>
        /// Hosts the chart with a 600x300 minimum and is moved to negative offsets by the
        /// scrollbars.
        /// </summary>
        private System.Windows.Forms.Panel pnlInner;
        private Infragistics.Win.UltraWinScrollBar.UltraScrollBar usbVertical;
        private System.Windows.Forms.Panel pnlCork;
        private Infragistics.Win.UltraWinChart.UltraChart TrafficChart;
        private System.Windows.Forms.SplitContainer splitContainer;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton CloseButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a group box holds the close button and a split container, with the
        /// chart in scroll panels in the top half and the read-only grid in the bottom half. It
        /// also wires the scroll, size, layout and click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement1 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Column 0", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Column 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Column 2");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.SplitterPanel = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.pnlScrollContainer = new System.Windows.Forms.Panel();
            this.pnlOuter = new System.Windows.Forms.Panel();
            this.pnlInner = new System.Windows.Forms.Panel();
            this.TrafficChart = new Infragistics.Win.UltraWinChart.UltraChart();
            this.usbHorizontal = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
            this.pnlVScrollBar = new System.Windows.Forms.Panel();
            this.usbVertical = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
            this.pnlCork = new System.Windows.Forms.Panel();
            this.TrafficGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.CloseButton = new Infragistics.Win.Misc.UltraButton();
            this.SplitterPanel.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.pnlScrollContainer.SuspendLayout();
            this.pnlOuter.SuspendLayout();
            this.pnlInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrafficChart)).BeginInit();
            this.pnlVScrollBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrafficGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitterPanel
            // 
            this.SplitterPanel.Controls.Add(this.splitContainer);
            this.SplitterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitterPanel.Location = new System.Drawing.Point(3, 19);
            this.SplitterPanel.Name = "SplitterPanel";
            this.SplitterPanel.Size = new System.Drawing.Size(429, 526);
            this.SplitterPanel.TabIndex = 1;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.pnlScrollContainer);
            this.splitContainer.Panel1.SizeChanged += new System.EventHandler(this.SpliPanelChart_SizeChanged);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.TrafficGrid);
            this.splitContainer.Size = new System.Drawing.Size(429, 526);
            this.splitContainer.SplitterDistance = 362;
            this.splitContainer.TabIndex = 4;
            // 
            // pnlScrollContainer
            // 
            this.pnlScrollContainer.Controls.Add(this.pnlOuter);
            this.pnlScrollContainer.Controls.Add(this.usbHorizontal);
            this.pnlScrollContainer.Controls.Add(this.pnlVScrollBar);
            this.pnlScrollContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScrollContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlScrollContainer.Name = "pnlScrollContainer";
            this.pnlScrollContainer.Size = new System.Drawing.Size(429, 362);
            this.pnlScrollContainer.TabIndex = 2;
            // 
            // pnlOuter
            // 
            this.pnlOuter.Controls.Add(this.pnlInner);
            this.pnlOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOuter.Location = new System.Drawing.Point(0, 0);
            this.pnlOuter.Name = "pnlOuter";
            this.pnlOuter.Size = new System.Drawing.Size(412, 345);
            this.pnlOuter.TabIndex = 2;
            // 
            // pnlInner
            // 
            this.pnlInner.Controls.Add(this.TrafficChart);
            this.pnlInner.Location = new System.Drawing.Point(0, 0);
            this.pnlInner.MinimumSize = new System.Drawing.Size(600, 300);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(600, 300);
            this.pnlInner.TabIndex = 0;
            // 
            // TrafficChart
            // 
            this.TrafficChart.Axis.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            paintElement1.ElementType = Infragistics.UltraChart.Shared.Styles.PaintElementType.None;
            paintElement1.Fill = System.Drawing.Color.White;
            this.TrafficChart.Axis.PE = paintElement1;
            this.TrafficChart.Axis.X.Extent = 67;
            this.TrafficChart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7.86F);
            this.TrafficChart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.TrafficChart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.TrafficChart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this.TrafficChart.Axis.X.Labels.SeriesLabels.FormatString = "";
            this.TrafficChart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.TrafficChart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Far;
            this.TrafficChart.Axis.X.LineThickness = 1;
            this.TrafficChart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.TrafficChart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.X.MajorGridLines.Visible = false;
            this.TrafficChart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.TrafficChart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.X.MinorGridLines.Visible = false;
            this.TrafficChart.Axis.X.RangeMax = 10;
            this.TrafficChart.Axis.X.RangeType = Infragistics.UltraChart.Shared.Styles.AxisRangeType.Custom;
            this.TrafficChart.Axis.X.ScrollScale.Scroll = 1;
            this.TrafficChart.Axis.X.ScrollScale.Visible = true;
            this.TrafficChart.Axis.X.TickmarkInterval = 1;
            this.TrafficChart.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.TrafficChart.Axis.X.Visible = true;
            this.TrafficChart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            this.TrafficChart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.TrafficChart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.TrafficChart.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.TrafficChart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.X2.Labels.Visible = false;
            this.TrafficChart.Axis.X2.LineThickness = 1;
            this.TrafficChart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.TrafficChart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.X2.MajorGridLines.Visible = true;
            this.TrafficChart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.TrafficChart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.X2.MinorGridLines.Visible = false;
            this.TrafficChart.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.TrafficChart.Axis.X2.Visible = false;
            this.TrafficChart.Axis.Y.Extent = 67;
            this.TrafficChart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            this.TrafficChart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.TrafficChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            this.TrafficChart.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Y.Labels.Layout.Padding = 4;
            this.TrafficChart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Y.LineThickness = 1;
            this.TrafficChart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.TrafficChart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            this.TrafficChart.Axis.Y.MajorGridLines.Thickness = 2;
            this.TrafficChart.Axis.Y.MajorGridLines.Visible = false;
            this.TrafficChart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.TrafficChart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Y.MinorGridLines.Visible = false;
            this.TrafficChart.Axis.Y.TickmarkInterval = 200;
            this.TrafficChart.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.TrafficChart.Axis.Y.Visible = true;
            this.TrafficChart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            this.TrafficChart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            this.TrafficChart.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Y2.Labels.Visible = false;
            this.TrafficChart.Axis.Y2.LineThickness = 1;
            this.TrafficChart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.TrafficChart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Y2.MajorGridLines.Visible = true;
            this.TrafficChart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.TrafficChart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Y2.MinorGridLines.Visible = false;
            this.TrafficChart.Axis.Y2.TickmarkInterval = 200;
            this.TrafficChart.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.TrafficChart.Axis.Y2.Visible = false;
            this.TrafficChart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            this.TrafficChart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.Z.Labels.ItemFormatString = "";
            this.TrafficChart.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this.TrafficChart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Z.Labels.Visible = false;
            this.TrafficChart.Axis.Z.LineThickness = 1;
            this.TrafficChart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.TrafficChart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Z.MajorGridLines.Visible = true;
            this.TrafficChart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.TrafficChart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Z.MinorGridLines.Visible = false;
            this.TrafficChart.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.TrafficChart.Axis.Z.Visible = false;
            this.TrafficChart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            this.TrafficChart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.Z2.Labels.ItemFormatString = "";
            this.TrafficChart.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.TrafficChart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this.TrafficChart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.TrafficChart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.TrafficChart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.TrafficChart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.Axis.Z2.Labels.Visible = false;
            this.TrafficChart.Axis.Z2.LineThickness = 1;
            this.TrafficChart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.TrafficChart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Z2.MajorGridLines.Visible = true;
            this.TrafficChart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            this.TrafficChart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.TrafficChart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.TrafficChart.Axis.Z2.MinorGridLines.Visible = false;
            this.TrafficChart.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.TrafficChart.Axis.Z2.Visible = false;
            this.TrafficChart.Border.CornerRadius = 10;
            this.TrafficChart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
            this.TrafficChart.ColorModel.AlphaLevel = ((byte)(150));
            this.TrafficChart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomRandom;
            this.TrafficChart.Data.SwapRowsAndColumns = true;
            this.TrafficChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrafficChart.Effects.Effects.Add(gradientEffect1);
            this.TrafficChart.EmptyChartText = "";
            this.TrafficChart.Legend.BackgroundColor = System.Drawing.Color.Transparent;
            this.TrafficChart.Legend.BorderColor = System.Drawing.Color.Transparent;
            this.TrafficChart.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Left;
            this.TrafficChart.Legend.MoreIndicatorText = "more...";
            this.TrafficChart.Legend.SpanPercentage = 16;
            this.TrafficChart.Legend.Visible = true;
            this.TrafficChart.Location = new System.Drawing.Point(0, 0);
            this.TrafficChart.Name = "TrafficChart";
            this.TrafficChart.Size = new System.Drawing.Size(600, 300);
            this.TrafficChart.TabIndex = 0;
            this.TrafficChart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.TrafficChart.TitleTop.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this.TrafficChart.TitleTop.Text = "Traffic Analysis by Application";
            this.TrafficChart.Tooltips.Display = Infragistics.UltraChart.Shared.Styles.TooltipDisplay.Never;
            this.TrafficChart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            this.TrafficChart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            // 
            // usbHorizontal
            // 
            this.usbHorizontal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.usbHorizontal.Location = new System.Drawing.Point(0, 345);
            this.usbHorizontal.Name = "usbHorizontal";
            this.usbHorizontal.NonAutoSize = new System.Drawing.Size(80, 17);
            this.usbHorizontal.Size = new System.Drawing.Size(412, 17);
            this.usbHorizontal.TabIndex = 0;
            this.usbHorizontal.Scroll += new System.Windows.Forms.ScrollEventHandler(this.usbHorizontal_Scroll);
            // 
            // pnlVScrollBar
            // 
            this.pnlVScrollBar.Controls.Add(this.usbVertical);
            this.pnlVScrollBar.Controls.Add(this.pnlCork);
            this.pnlVScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlVScrollBar.Location = new System.Drawing.Point(412, 0);
            this.pnlVScrollBar.Name = "pnlVScrollBar";
            this.pnlVScrollBar.Size = new System.Drawing.Size(17, 362);
            this.pnlVScrollBar.TabIndex = 1;
            // 
            // usbVertical
            // 
            this.usbVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usbVertical.Location = new System.Drawing.Point(0, 0);
            this.usbVertical.Name = "usbVertical";
            this.usbVertical.NonAutoSize = new System.Drawing.Size(80, 17);
            this.usbVertical.ScrollBarInfo.Enabled = true;
            this.usbVertical.ScrollBarInfo.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.usbVertical.ScrollBarInfo.SetFocusOnClick = true;
            this.usbVertical.Size = new System.Drawing.Size(17, 345);
            this.usbVertical.TabIndex = 0;
            this.usbVertical.Scroll += new System.Windows.Forms.ScrollEventHandler(this.usbVertical_Scroll);
            // 
            // pnlCork
            // 
            this.pnlCork.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCork.Location = new System.Drawing.Point(0, 345);
            this.pnlCork.Name = "pnlCork";
            this.pnlCork.Size = new System.Drawing.Size(17, 17);
            this.pnlCork.TabIndex = 1;
            // 
            // TrafficGrid
            // 
            appearance1.BorderColor = System.Drawing.Color.Gainsboro;
            this.TrafficGrid.DisplayLayout.Appearance = appearance1;
            this.TrafficGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.TrafficGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.TrafficGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.TrafficGrid.DisplayLayout.EmptyRowSettings.ShowEmptyRows = true;
            this.TrafficGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.TrafficGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.TrafficGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.TrafficGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.TrafficGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.TrafficGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.TrafficGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.TrafficGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.TrafficGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrafficGrid.Location = new System.Drawing.Point(0, 0);
            this.TrafficGrid.Name = "TrafficGrid";
            this.TrafficGrid.Size = new System.Drawing.Size(429, 160);
            this.TrafficGrid.TabIndex = 3;
            this.TrafficGrid.TabStop = false;
            this.TrafficGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.TrafficGrid_InitializeLayout);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.ContentPadding.Bottom = 1;
            this.ultraGroupBox1.ContentPadding.Left = 1;
            this.ultraGroupBox1.ContentPadding.Right = 1;
            this.ultraGroupBox1.ContentPadding.Top = 1;
            this.ultraGroupBox1.Controls.Add(this.CloseButton);
            this.ultraGroupBox1.Controls.Add(this.SplitterPanel);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(435, 548);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Chart";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.Image = global::ControlTraffic.Properties.Resources.CloseUp;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.CloseButton.Appearance = appearance2;
            this.CloseButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance3.Image = global::ControlTraffic.Properties.Resources.CloseHighlight;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.CloseButton.HotTrackAppearance = appearance3;
            this.CloseButton.ImageSize = new System.Drawing.Size(13, 13);
            this.CloseButton.Location = new System.Drawing.Point(417, 2);
            this.CloseButton.Margin = new System.Windows.Forms.Padding(0);
            this.CloseButton.Name = "CloseButton";
            appearance4.BackColor = System.Drawing.Color.Transparent;
            appearance4.Image = global::ControlTraffic.Properties.Resources.CloseDown;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.CloseButton.PressedAppearance = appearance4;
            this.CloseButton.ShowFocusRect = false;
            this.CloseButton.ShowOutline = false;
            this.CloseButton.Size = new System.Drawing.Size(14, 14);
            this.CloseButton.TabIndex = 0;
            this.CloseButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ControlTraffic
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "ControlTraffic";
            this.Size = new System.Drawing.Size(435, 548);
            this.SplitterPanel.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.pnlScrollContainer.ResumeLayout(false);
            this.pnlOuter.ResumeLayout(false);
            this.pnlInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrafficChart)).EndInit();
            this.pnlVScrollBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrafficGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
