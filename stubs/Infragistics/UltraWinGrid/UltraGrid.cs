// Stands in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics UI suite): a DataGridView
// that builds its band's columns from the DataSource and shows them with the captions, order,
// visibility, alignment and editors the code sets, sorts on a header click, and raises
// InitializeLayout (on each binding) and InitializeRow (for each new or refreshed row).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid : DataGridView
    {
        private readonly BindingSource _binding = new BindingSource();
        private object _dataSource;
        private int _rowSynchronizationSuspended;
        private bool _fitting;

        public UltraGrid()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            BackgroundColor = SystemColors.Window;
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;

        public UltraGridLayout DisplayLayout { get; }
        public new RowsCollection Rows { get; }

        /// <summary>
        /// Binding makes the band's columns those of the source and raises InitializeLayout; null
        /// resets the layout, unbound columns included.
        /// </summary>
        public new object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                Bind();
            }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                DataGridViewCell cell = CurrentCell;
                if (cell == null || !(cell.OwningColumn.Tag is UltraGridColumn column))
                    return null;
                return new UltraGridCell(RowOf(base.Rows[cell.RowIndex]), column);
            }
        }

        /// <summary>Changes of the data source reach the rows only when as many resumes follow.</summary>
        public void SuspendRowSynchronization()
        {
            if (_rowSynchronizationSuspended++ == 0)
                _binding.RaiseListChangedEvents = false;
        }

        public void ResumeRowSynchronization()
        {
            if (--_rowSynchronizationSuspended == 0)
            {
                _binding.RaiseListChangedEvents = true;
                _binding.ResetBindings(false);
            }
        }

        internal DataGridViewRowCollection ViewRows => base.Rows;

        internal UltraGridRow RowOf(DataGridViewRow row)
        {
            if (!(row.Tag is UltraGridRow gridRow))
                row.Tag = gridRow = new UltraGridRow(this, row);
            return gridRow;
        }

        internal void RaiseInitializeRow(UltraGridRow row, bool reInitialize)
        {
            InitializeRow?.Invoke(this, new InitializeRowEventArgs(row, reInitialize));
        }

        /// <summary>The column editor's DataFilter gives the text; unhandled values show as they are.</summary>
        internal string GetCellText(UltraGridCell cell, object value)
        {
            IEditorDataFilter filter = cell.Column.Editor?.DataFilter;
            if (filter != null)
            {
                var args = new EditorDataFilterConvertArgs(ConversionDirection.EditorToDisplay, value, cell);
                object result = filter.Convert(args);
                if (args.Handled)
                    return Convert.ToString(result, CultureInfo.CurrentCulture) ?? string.Empty;
            }
            return value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal static DataGridViewContentAlignment Align(HAlign align)
        {
            switch (align)
            {
                case HAlign.Right: return DataGridViewContentAlignment.MiddleRight;
                case HAlign.Center: return DataGridViewContentAlignment.MiddleCenter;
                default: return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        internal void ShowColumn(UltraGridColumn column)
        {
            if (_dataSource == null || column.ViewColumn != null)
                return;
            var view = new DataGridViewTextBoxColumn { Name = column.Key, Tag = column };
            if (column.IsBound)
                view.DataPropertyName = column.Key;
            column.ViewColumn = view;
            Columns.Add(view);
            column.Sync();
        }

        internal void BandColumnAdded(UltraGridColumn column)
        {
            ShowColumn(column);
            if (column.ViewColumn != null)
                ApplyLayout(DisplayLayout.Bands[0]);
        }

        internal void HideColumn(UltraGridColumn column)
        {
            if (column.ViewColumn == null)
                return;
            Columns.Remove(column.ViewColumn);
            column.ViewColumn = null;
        }

        private void Bind()
        {
            UltraGridBand band = DisplayLayout.Bands[0];
            if (_dataSource == null)
            {
                SetBindingList();
                band.Columns.Clear();
                return;
            }
            band.Columns.Merge(ListBindingHelper.GetListItemProperties(_dataSource));
            foreach (UltraGridColumn column in band.Columns)
                ShowColumn(column);
            // Bound columns in the band's order, unbound ones after them.
            for (int i = 0; i < band.Columns.Count; i++)
                band.Columns[i].ViewColumn.DisplayIndex = i;
            ReadOnly = DisplayLayout.Override.AllowUpdate == DefaultableBoolean.False;
            RowHeadersVisible = DisplayLayout.Override.RowSelectors != DefaultableBoolean.False;

            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));

            ApplyLayout(band);
            SetBindingList();
            // Mono's grid keeps the property index each column got at its first binding, so each
            // new list is bound afresh.
            if (base.DataSource == _binding)
                base.DataSource = null;
            base.DataSource = _binding;
        }

        // A new list replaces the rows at once, also while row synchronization is suspended.
        private void SetBindingList()
        {
            bool raise = _binding.RaiseListChangedEvents;
            _binding.RaiseListChangedEvents = true;
            _binding.DataSource = RowSource();
            _binding.RaiseListChangedEvents = raise;
        }

        private void ApplyLayout(UltraGridBand band)
        {
            HeaderClickAction click = DisplayLayout.Override.HeaderClickAction;
            // SortMulti is treated the same as SortSingle here, because a DataGridViewColumn in
            // Automatic mode sorts the whole grid by that one column; Infragistics SortMulti keeps
            // earlier sort columns when more headers are clicked with Ctrl held.
            bool sortable = click == HeaderClickAction.SortSingle || click == HeaderClickAction.SortMulti;
            foreach (UltraGridColumn column in band.Columns)
            {
                column.Sync();
                DataGridViewColumn view = column.ViewColumn;
                view.SortMode = sortable && column.IsBound ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
            FitColumns();
        }

        /// <summary>
        /// AutoFitStyle: ExtendLastColumn widens the last shown column to the grid's edge,
        /// ResizeAllColumns shares the width among all shown columns in proportion.
        /// </summary>
        private void FitColumns()
        {
            AutoFitStyle fit = DisplayLayout.AutoFitStyle;
            if (_fitting || fit == AutoFitStyle.None)
                return;
            var shown = new System.Collections.Generic.List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in Columns)
                if (column.Visible)
                    shown.Add(column);
            if (shown.Count == 0)
                return;
            shown.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            int room = ClientSize.Width - 2 - (RowHeadersVisible ? RowHeadersWidth : 0) - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0);
            int total = 0;
            foreach (DataGridViewColumn column in shown)
                total += column.Width;
            _fitting = true;
            try
            {
                DataGridViewColumn last = shown[shown.Count - 1];
                if (fit == AutoFitStyle.ExtendLastColumn)
                    last.Width = Math.Max(last.MinimumWidth, room - (total - last.Width));
                else if (room > shown.Count * 5)
                    foreach (DataGridViewColumn column in shown)
                        column.Width = Math.Max(column.MinimumWidth, column.Width * room / Math.Max(1, total));
            }
            finally
            {
                _fitting = false;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitColumns();
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            FitColumns();
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                RaiseInitializeRow(RowOf(base.Rows[i]), false);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Tag is UltraGridColumn column)
            {
                e.Value = GetCellText(new UltraGridCell(RowOf(base.Rows[e.RowIndex]), column), e.Value);
                e.CellStyle.Alignment = Align(column.CellAppearance.TextHAlign);
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }
    }
}
