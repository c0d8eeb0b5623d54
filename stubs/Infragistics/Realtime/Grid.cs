// Stands in for the parts of Infragistics.Win.UltraWinGrid (Infragistics UI suite) that 006 uses
// beyond those in ../UltraWinGrid: row selection and the active row, deleting the selected rows,
// the selection and double-click events, value lists on columns, image cells, and the Outlook
// group-by view. A column added to the band's SortedColumns as a group-by column groups the rows by
// its value: the rows of a group are shown together (the groups in the order of their value, the
// rows of a group in the order of the data source), every group gets a group-by row (raising
// InitializeGroupByRow) whose description and image are drawn as a header above the group's first
// row, and the rows of a group are always shown (expanded).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum UpdateMode { OnRowChange, OnCellChange, OnUpdate, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }

    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }

    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

    public enum ViewStyleBand { Horizontal, Vertical, OutlookGroupBy }

    public enum EmptyRowStyle { AlignWithDataRows, ExtendFirstCell, ExtendRowSelector, HideRowSelector, PrefixWithEmptyCell }

    public enum ColumnStyle { Default, Edit, DropDown, DropDownList, DropDownValidate, CheckBox, Image }

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type)
        {
            Type = type;
        }

        /// <summary>The kind of object whose selection changed (UltraGridRow here).</summary>
        public Type Type { get; }
    }

    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; }
    }

    public delegate void InitializeGroupByRowEventHandler(object sender, InitializeGroupByRowEventArgs e);

    public class InitializeGroupByRowEventArgs : EventArgs
    {
        public InitializeGroupByRowEventArgs(UltraGridGroupByRow row, bool reInitialize)
        {
            Row = row;
            ReInitialize = reInitialize;
        }

        public UltraGridGroupByRow Row { get; }
        public bool ReInitialize { get; }
    }

    public class ColScrollRegion
    {
        public ColScrollRegion(int width)
        {
            Width = width;
        }

        public int Width { get; set; }
    }

    public class ColScrollRegionsCollection : IEnumerable
    {
        private readonly List<ColScrollRegion> _regions = new List<ColScrollRegion>();

        public int Count => _regions.Count;
        public ColScrollRegion this[int index] => _regions[index];

        public ColScrollRegion Add(ColScrollRegion region)
        {
            _regions.Add(region);
            return region;
        }

        public IEnumerator GetEnumerator() => _regions.ToArray().GetEnumerator();
    }

    public class GroupByBox
    {
        public bool Hidden { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public partial class UltraGridLayout
    {
        public DefaultableBoolean CaptionVisible { get; set; }
        public ColScrollRegionsCollection ColScrollRegions { get; } = new ColScrollRegionsCollection();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public int MaxBandDepth { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }

        /// <summary>The grid's top-level rows.</summary>
        public RowsCollection Rows => Grid.Rows;
    }

    public partial class EmptyRowSettings
    {
        public EmptyRowStyle Style { get; set; }
    }

    public partial class UltraGridOverride
    {
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
    }

    public partial class UltraGridBand
    {
        private SortedColumnsCollection _sortedColumns;

        public SortedColumnsCollection SortedColumns => _sortedColumns ?? (_sortedColumns = new SortedColumnsCollection(this));

        /// <summary>The column the rows are grouped by, if any.</summary>
        internal UltraGridColumn GroupByColumn { get; set; }
    }

    public class SortedColumnsCollection : IEnumerable
    {
        private readonly UltraGridBand _band;
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();

        internal SortedColumnsCollection(UltraGridBand band)
        {
            _band = band;
        }

        public int Count => _columns.Count;
        public UltraGridColumn this[int index] => _columns[index];

        /// <summary>Sorts by the column; with groupBy the rows are grouped by its value.</summary>
        public int Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            if (!_columns.Contains(column))
            {
                _columns.Add(column);
            }
            column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
            // A band has one group-by column here, so a second group-by column replaces the first;
            // the suite nests a level of groups for each group-by column.
            if (groupBy)
            {
                _band.GroupByColumn = column;
            }
            _band.Grid?.ApplySort();
            _band.Grid?.Regroup();
            return _columns.IndexOf(column);
        }

        public IEnumerator GetEnumerator() => _columns.ToArray().GetEnumerator();
    }

    public partial class ColumnsCollection
    {
        public UltraGridColumn this[string key]
        {
            get
            {
                int index = IndexOf(key);
                if (index < 0)
                    throw new ArgumentException("No column with the key " + key);
                return _columns[index];
            }
        }
    }

    public partial class UltraGridColumn
    {
        private int _width;

        public DefaultableBoolean HiddenWhenGroupBy { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public ColumnStyle Style { get; set; }

        /// <summary>The list whose DisplayText the cells show for their values.</summary>
        public ValueList ValueList { get; set; }

        /// <summary>The width; with columns fitted to the grid it is the column's share.</summary>
        public int Width
        {
            get => _width > 0 ? _width : ViewColumn?.Width ?? 0;
            set
            {
                _width = value;
                ApplyWidth();
            }
        }

        internal void ApplyWidth()
        {
            if (ViewColumn == null || _width <= 0)
                return;
            if (ViewColumn.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
                ViewColumn.FillWeight = _width;
            else
                ViewColumn.Width = _width;
        }

        internal bool HiddenByGrouping =>
            HiddenWhenGroupBy == DefaultableBoolean.True && Band?.GroupByColumn == this && Band.Grid?.IsGrouped == true;
    }

    public partial class CellsCollection
    {
        public UltraGridCell this[string key] => new UltraGridCell(_row, _row.Band.Columns[key]);
    }

    public partial class UltraGridRow
    {
        private Appearance _appearance;

        /// <summary>The object of the data source the row shows; null for a group-by row.</summary>
        public virtual object ListObject => ViewRow.DataBoundItem;

        public virtual bool IsGroupByRow => false;

        /// <summary>The text shown for a group-by row; null for a data row.</summary>
        public virtual string Description
        {
            get => null;
            set { }
        }

        /// <summary>The child bands of a group-by row; null for a data row of this single-band grid.</summary>
        public virtual ChildBandsCollection ChildBands => null;

        public Appearance Appearance
        {
            get => _appearance ?? (_appearance = new Appearance());
            set => _appearance = value;
        }

        public virtual bool Selected
        {
            get => ViewRow.Selected;
            set => ViewRow.Selected = value;
        }

        /// <summary>The group-by rows above a row are always expanded here, so the row is already shown.</summary>
        public void ExpandAncestors()
        {
            if (ViewRow.Index >= 0)
                Grid.FirstDisplayedScrollingRowIndex = Math.Min(Grid.FirstDisplayedScrollingRowIndex < 0 ? 0 : Grid.FirstDisplayedScrollingRowIndex, ViewRow.Index);
        }

        /// <summary>Raises InitializeRow (InitializeGroupByRow for a group-by row) again and redraws.</summary>
        public virtual void Refresh(RefreshRow action, bool recurse)
        {
            // The action is ignored: InitializeRow is raised every time, while the suite's
            // RefreshRow.RefreshDisplay only redraws the row.
            Grid.RaiseInitializeRow(this, true);
            if (ViewRow.Index >= 0)
                Grid.InvalidateRow(ViewRow.Index);
        }

        /// <summary>Writes the row's changed cell values to the data source.</summary>
        public bool Update()
        {
            Grid.EndEdit();
            (ListObject as IEditableObject)?.EndEdit();
            if (ViewRow.Index >= 0)
                Grid.InvalidateRow(ViewRow.Index);
            // This is always true here; the suite's Update gives false when the row cannot be
            // written.
            return true;
        }
    }

    public class ChildBandsCollection : IEnumerable
    {
        private readonly UltraGridChildBand _band;

        internal ChildBandsCollection(UltraGridChildBand band)
        {
            _band = band;
        }

        public int Count => 1;
        public UltraGridChildBand this[int index] => index == 0 ? _band : throw new ArgumentOutOfRangeException(nameof(index));

        public IEnumerator GetEnumerator() => new[] { _band }.GetEnumerator();
    }

    /// <summary>The rows of a group-by row.</summary>
    public class UltraGridChildBand
    {
        internal UltraGridChildBand(List<UltraGridRow> rows)
        {
            Rows = new ChildRowsCollection(rows);
        }

        public ChildRowsCollection Rows { get; }
    }

    public class ChildRowsCollection : IEnumerable
    {
        private readonly List<UltraGridRow> _rows;

        internal ChildRowsCollection(List<UltraGridRow> rows)
        {
            _rows = rows;
        }

        public int Count => _rows.Count;
        public UltraGridRow this[int index] => _rows[index];

        public IEnumerator GetEnumerator() => _rows.ToArray().GetEnumerator();
    }

    /// <summary>The row heading one group: its value, description and image, and the group's rows.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();
        private string _description;

        internal UltraGridGroupByRow(UltraGrid grid, object value, DataGridViewRow firstRow)
            : base(grid, firstRow)
        {
            Value = value;
            ChildBands = new ChildBandsCollection(new UltraGridChildBand(_rows));
        }

        /// <summary>The grouped column's value shared by the rows of the group.</summary>
        public object Value { get; }

        public override object ListObject => null;
        public override bool IsGroupByRow => true;
        public override ChildBandsCollection ChildBands { get; }

        public override string Description
        {
            // Without a set description the text here is just the value's, while the suite's
            // default also names the column and counts the group's rows.
            get => _description ?? Convert.ToString(Value);
            set
            {
                _description = value;
                Grid.Invalidate();
            }
        }

        /// <summary>A group-by row counts as selected while all its rows are.</summary>
        public override bool Selected
        {
            // Here a group-by row's selection is that of its rows, while in the suite a group-by
            // row is selected by itself, apart from its rows.
            get => _rows.Count > 0 && _rows.All(r => r.Selected);
            set
            {
                foreach (UltraGridRow row in _rows)
                    row.Selected = value;
            }
        }

        public override void Refresh(RefreshRow action, bool recurse)
        {
            Grid.RaiseInitializeGroupByRow(this, true);
            if (recurse)
            {
                foreach (UltraGridRow row in _rows)
                    row.Refresh(action, false);
            }
            Grid.Invalidate();
        }

        internal List<UltraGridRow> RowList => _rows;
        internal DataGridViewRow FirstViewRow { get; set; }
    }

    public class SelectedRowsCollection : IEnumerable
    {
        private readonly UltraGrid _grid;

        internal SelectedRowsCollection(UltraGrid grid)
        {
            _grid = grid;
        }

        private List<UltraGridRow> Rows =>
            _grid.ViewRows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => _grid.RowOf(r)).ToList();

        public int Count => _grid.SelectedRows.Count;
        public UltraGridRow this[int index] => Rows[index];

        public void Clear() => _grid.ClearSelection();

        public IEnumerator GetEnumerator() => Rows.GetEnumerator();
    }

    public class Selected
    {
        internal Selected(UltraGrid grid)
        {
            Rows = new SelectedRowsCollection(grid);
        }

        public SelectedRowsCollection Rows { get; }
    }

    public partial class RowsCollection : IEnumerable
    {
        /// <summary>The top-level rows: the group-by rows when grouped, else the data rows.</summary>
        public int Count => _grid.IsGrouped ? _grid.GroupRows.Count : _grid.ViewRows.Count;

        public UltraGridRow this[int index] => _grid.IsGrouped ? _grid.GroupRows[index] : _grid.RowOf(_grid.ViewRows[index]);

        public UltraGridRow[] GetAllNonGroupByRows() =>
            _grid.ViewRows.Cast<DataGridViewRow>().Select(r => _grid.RowOf(r)).ToArray();

        /// <summary>Raises InitializeGroupByRow for the group-by rows and InitializeRow for the data rows.</summary>
        public void Refresh(RefreshRow action, bool recurse)
        {
            if (_grid.IsGrouped)
            {
                foreach (UltraGridGroupByRow row in _grid.GroupRows.ToArray())
                    row.Refresh(action, recurse);
                if (recurse)
                    return;
            }
            Refresh(action);
        }

        public IEnumerator GetEnumerator()
        {
            IEnumerable<UltraGridRow> rows = _grid.IsGrouped
                ? _grid.GroupRows.Cast<UltraGridRow>()
                : _grid.ViewRows.Cast<DataGridViewRow>().Select(r => _grid.RowOf(r));
            return rows.ToArray().GetEnumerator();
        }
    }

    public partial class UltraGrid
    {
        private const int GroupHeaderHeight = 22;
        private readonly List<UltraGridGroupByRow> _groupRows = new List<UltraGridGroupByRow>();
        private Selected _selected;
        private bool _cellFormattingHooked;
        private Font _groupFont;
        private bool _regroupPending;
        private GroupedList _groupedList;

        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event InitializeGroupByRowEventHandler InitializeGroupByRow;

        public UpdateMode UpdateMode { get; set; }

        public Selected Selected => _selected ?? (_selected = new Selected(this));

        /// <summary>The row of the current cell; setting it makes the row current, null clears it.</summary>
        public UltraGridRow ActiveRow
        {
            get => CurrentRow == null ? null : RowOf(CurrentRow);
            set
            {
                if (value == null)
                {
                    CurrentCell = null;
                    return;
                }
                DataGridViewCell cell = value.ViewRow.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell != null)
                    CurrentCell = cell;
            }
        }

        /// <summary>Shows the data source's current content again.</summary>
        public void DataBind()
        {
            _binding.ResetBindings(false);
        }

        /// <summary>Removes the selected rows from the data source, after asking when confirm is true.</summary>
        public bool DeleteSelectedRows(bool displayPrompt)
        {
            var rows = Selected.Rows.Cast<UltraGridRow>().Where(r => !r.IsGroupByRow).ToList();
            if (rows.Count == 0)
                return false;
            if (displayPrompt)
            {
                string text = string.Format("You have selected {0} row(s) for deletion.\nChoose Yes to delete the row(s) or No to exit.", rows.Count);
                if (MessageBox.Show(this, text, "Delete Rows", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return false;
            }
            // The items leave the data source directly, after this stub's own prompt; no
            // BeforeRowsDeleted or AfterRowsDeleted is raised, unlike the suite, where
            // BeforeRowsDeleted can cancel the deletion or stop the prompt.
            foreach (UltraGridRow row in rows)
            {
                object item = row.ListObject;
                if (item != null)
                    _binding.Remove(item);
            }
            return true;
        }

        internal bool IsGrouped =>
            DisplayLayout.ViewStyleBand == ViewStyleBand.OutlookGroupBy && DisplayLayout.Bands[0].GroupByColumn != null;

        internal List<UltraGridGroupByRow> GroupRows => _groupRows;

        internal void RaiseInitializeGroupByRow(UltraGridGroupByRow row, bool reInitialize)
        {
            InitializeGroupByRow?.Invoke(this, new InitializeGroupByRowEventArgs(row, reInitialize));
        }

        /// <summary>Sorts the data source by the first non-grouping sorted column, when it can sort.</summary>
        internal void ApplySort()
        {
            UltraGridBand band = DisplayLayout.Bands[0];
            // Only one column orders the rows here: the first sorted column that is not the
            // group-by column. The suite sorts by each sorted column in turn.
            UltraGridColumn column = band.SortedColumns.Cast<UltraGridColumn>().FirstOrDefault(c => c != band.GroupByColumn);
            if (column != null && _binding.SupportsSorting && _binding.DataSource != null)
                _binding.Sort = column.Key + (column.SortIndicator == SortIndicator.Descending ? " DESC" : " ASC");
        }

        /// <summary>What the rows show: while grouped, the items of the data source in the order of their groups.</summary>
        private object RowSource()
        {
            _groupedList?.Detach();
            _groupedList = IsGrouped && ListBindingHelper.GetList(_dataSource) is IBindingList list ? new GroupedList(this, list) : null;
            return (object)_groupedList ?? _dataSource;
        }

        /// <summary>Builds the group-by rows from the current rows; new groups raise InitializeGroupByRow.</summary>
        internal void Regroup()
        {
            _groupedList?.Arrange();
            UltraGridBand band = DisplayLayout.Bands[0];
            UltraGridColumn groupColumn = band.GroupByColumn;
            var previous = _groupRows.ToList();
            _groupRows.Clear();
            var created = new List<UltraGridGroupByRow>();
            if (IsGrouped)
            {
                foreach (DataGridViewRow viewRow in ViewRows)
                {
                    object item = viewRow.DataBoundItem;
                    object value = item == null ? null : TypeDescriptor.GetProperties(item)[groupColumn.Key]?.GetValue(item);
                    UltraGridGroupByRow group = _groupRows.Find(g => Equals(g.Value, value));
                    if (group == null)
                    {
                        group = previous.Find(g => Equals(g.Value, value));
                        if (group == null)
                        {
                            group = new UltraGridGroupByRow(this, value, viewRow);
                            created.Add(group);
                        }
                        group.RowList.Clear();
                        group.FirstViewRow = viewRow;
                        _groupRows.Add(group);
                    }
                    group.RowList.Add(RowOf(viewRow));
                }
                if (groupColumn.ViewColumn != null && groupColumn.HiddenByGrouping)
                    groupColumn.ViewColumn.Visible = false;
            }
            foreach (DataGridViewRow viewRow in ViewRows)
            {
                bool first = _groupRows.Any(g => g.FirstViewRow == viewRow);
                int height = RowTemplate.Height + (first ? GroupHeaderHeight : 0);
                if (viewRow.Height != height)
                    viewRow.Height = height;
                // A style of its own: Mono's bound rows may share one.
                Padding padding = first ? new Padding(0, GroupHeaderHeight, 0, 0) : Padding.Empty;
                if (viewRow.DefaultCellStyle.Padding != padding)
                    viewRow.DefaultCellStyle = new DataGridViewCellStyle(viewRow.DefaultCellStyle) { Padding = padding };
            }
            foreach (UltraGridGroupByRow group in created)
                RaiseInitializeGroupByRow(group, false);
            Invalidate();
        }

        /// <summary>Regroups once the grid has taken in the change of its data source.</summary>
        private void ScheduleRegroup()
        {
            if (!IsGrouped && _groupRows.Count == 0)
                return;
            if (!IsHandleCreated)
            {
                Regroup();
                return;
            }
            if (_regroupPending)
                return;
            _regroupPending = true;
            BeginInvoke(new MethodInvoker(() =>
            {
                _regroupPending = false;
                if (!IsDisposed)
                    Regroup();
            }));
        }

        private void ApplyOverride()
        {
            UltraGridOverride settings = DisplayLayout.Override;
            SelectionMode = settings.CellClickAction == CellClickAction.RowSelect || settings.SelectTypeRow != SelectType.Default
                ? DataGridViewSelectionMode.FullRowSelect : SelectionMode;
            MultiSelect = settings.SelectTypeRow != SelectType.Single && settings.SelectTypeRow != SelectType.None;
            // The active row's colors become the selection colors of every selected cell here,
            // while the suite keeps the active row's look apart from that of the selected rows.
            if (!settings.ActiveRowAppearance.BackColor.IsEmpty)
                DefaultCellStyle.SelectionBackColor = settings.ActiveRowAppearance.BackColor;
            if (!settings.ActiveRowAppearance.ForeColor.IsEmpty)
                DefaultCellStyle.SelectionForeColor = settings.ActiveRowAppearance.ForeColor;
            if (!DisplayLayout.Appearance.BackColor.IsEmpty)
                BackgroundColor = DisplayLayout.Appearance.BackColor;
            if (DisplayLayout.BorderStyle == UIElementBorderStyle.None)
                BorderStyle = System.Windows.Forms.BorderStyle.None;
            foreach (UltraGridColumn column in DisplayLayout.Bands[0].Columns)
                column.ApplyWidth();
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (!_cellFormattingHooked)
            {
                _cellFormattingHooked = true;
                CellFormatting += ShowValueListText;
                RowsAdded += (s, a) => ScheduleRegroup();
                _binding.ListChanged += (s, a) => ScheduleRegroup();
            }
            ApplyOverride();
            ApplySort();
            Regroup();
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            ScheduleRegroup();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            if (e.RowIndex >= 0 && e.RowIndex < ViewRows.Count)
                DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(RowOf(ViewRows[e.RowIndex])));
        }

        /// <summary>Cells of a column with a ValueList show the DisplayText of their value's item.</summary>
        private void ShowValueListText(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(Columns[e.ColumnIndex].Tag is UltraGridColumn column) || column.ValueList == null)
                return;
            object value = ViewRows[e.RowIndex].Cells[e.ColumnIndex].Value;
            ValueListItem item = column.ValueList.ValueListItems.Items.FirstOrDefault(i => i.HasValue(value));
            if (item != null)
            {
                e.Value = item.ToString();
                e.FormattingApplied = true;
            }
        }

        /// <summary>Draws image cells, header images and the group-by rows' headers.</summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Tag is UltraGridColumn column)
            {
                object value = e.RowIndex >= 0 ? ViewRows[e.RowIndex].Cells[e.ColumnIndex].Value : null;
                Image header = e.RowIndex < 0 ? column.Header.Appearance.Image as Image : null;
                if (value is Image image || header != null)
                {
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                    Rectangle bounds = e.CellBounds;
                    if (e.RowIndex >= 0)
                    {
                        Padding padding = e.CellStyle.Padding;
                        image = (Image)value;
                        int top = bounds.Top + padding.Top + (bounds.Height - padding.Top - image.Height) / 2;
                        e.Graphics.DrawImage(image, bounds.Left + (bounds.Width - image.Width) / 2, top, image.Width, image.Height);
                    }
                    else
                    {
                        int size = Math.Min(header.Height, bounds.Height - 4);
                        e.Graphics.DrawImage(header, bounds.Left + 3, bounds.Top + (bounds.Height - size) / 2, size, size);
                        var textBounds = new Rectangle(bounds.Left + size + 6, bounds.Top, bounds.Width - size - 9, bounds.Height);
                        TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, textBounds, e.CellStyle.ForeColor,
                            TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                    }
                    e.Handled = true;
                    return;
                }
            }
            base.OnCellPainting(e);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            DataGridViewRow viewRow = ViewRows[e.RowIndex];
            UltraGridGroupByRow group = _groupRows.Find(g => g.FirstViewRow == viewRow);
            if (group == null)
                return;
            var bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, e.RowBounds.Width, GroupHeaderHeight);
            using (var brush = new SolidBrush(SystemColors.ControlLight))
                e.Graphics.FillRectangle(brush, bounds);
            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            int x = bounds.Left + 4;
            object imageObject = group.Appearance.Image;
            Image image = imageObject as Image ?? (imageObject as Icon)?.ToBitmap();
            if (image != null)
            {
                int size = Math.Min(16, GroupHeaderHeight - 4);
                e.Graphics.DrawImage(image, x, bounds.Top + (GroupHeaderHeight - size) / 2, size, size);
                x += size + 4;
            }
            if (_groupFont == null || _groupFont.Size != Font.Size)
                _groupFont = new Font(Font, FontStyle.Bold);
            TextRenderer.DrawText(e.Graphics, group.Description, _groupFont,
                new Rectangle(x, bounds.Top, bounds.Right - x, GroupHeaderHeight), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        /// <summary>Puts the active row and the selection back on their items, after the rows were made afresh.</summary>
        private void Reselect(ICollection<object> selected, object active)
        {
            DataGridViewRow activeRow = ViewRows.Cast<DataGridViewRow>().FirstOrDefault(r => active != null && r.DataBoundItem == active);
            ActiveRow = activeRow == null ? null : RowOf(activeRow);
            foreach (DataGridViewRow row in ViewRows)
                row.Selected = selected.Contains(row.DataBoundItem);
        }

        /// <summary>
        /// The items of a grouped grid's data source, each group's items together: the groups in
        /// the order of their value (as the group-by column sorts), the items of a group in the
        /// order of the source.
        /// </summary>
        private sealed class GroupedList : BindingList<object>, ITypedList
        {
            private readonly UltraGrid _grid;
            private readonly IBindingList _source;

            public GroupedList(UltraGrid grid, IBindingList source)
            {
                _grid = grid;
                _source = source;
                _source.ListChanged += SourceChanged;
                Arrange();
            }

            public void Detach() => _source.ListChanged -= SourceChanged;

            /// <summary>
            /// Puts the items in the order of their groups (always, when afresh is set); true when
            /// it did. Mono's grid adds the row of an added item at its end, whatever the item's
            /// index, and moves the selection when a row goes, so the rows are made afresh and the
            /// active row and the selection put back on their items, as the suite's grid keeps them.
            /// </summary>
            public bool Arrange(bool afresh = false)
            {
                UltraGridColumn column = _grid.DisplayLayout.Bands[0].GroupByColumn;
                PropertyDescriptor property = ListBindingHelper.GetListItemProperties(_source)[column.Key];
                Func<object, object> value = item => property?.GetValue(item);
                List<object> order = column.SortIndicator == SortIndicator.Descending
                    ? _source.Cast<object>().OrderByDescending(value, Comparer<object>.Default).ToList()
                    : _source.Cast<object>().OrderBy(value, Comparer<object>.Default).ToList();
                if (!afresh && order.SequenceEqual(this))
                    return false;

                bool shown = _grid._binding.DataSource == this && _grid._binding.RaiseListChangedEvents;
                List<object> selected = shown ? _grid.ViewRows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.DataBoundItem).ToList() : null;
                object active = shown ? _grid.CurrentRow?.DataBoundItem : null;
                RaiseListChangedEvents = false;
                Clear();
                foreach (object item in order)
                    Add(item);
                RaiseListChangedEvents = true;
                ResetBindings();
                if (shown)
                    _grid.Reselect(selected, active);
                return true;
            }

            private void SourceChanged(object sender, ListChangedEventArgs e)
            {
                if (!Arrange(e.ListChangedType == ListChangedType.Reset) && e.ListChangedType == ListChangedType.ItemChanged
                    && e.NewIndex >= 0 && e.NewIndex < _source.Count)
                    ResetItem(IndexOf(_source[e.NewIndex]));
            }

            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) =>
                ListBindingHelper.GetListItemProperties(_source, listAccessors);

            public string GetListName(PropertyDescriptor[] listAccessors) => string.Empty;
        }
    }
}
