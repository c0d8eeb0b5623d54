// Stands in for Infragistics.Win.UltraWinGrid.UltraGridColumn and ColumnHeader (Infragistics UI
// suite): a grid column with its caption, position, visibility, alignment and the editor whose
// DataFilter gives its cells' text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        private bool _hidden;
        private EmbeddableEditorBase _editor;

        public UltraGridColumn(string key)
        {
            Key = key;
            Header = new ColumnHeader(this);
            IsBound = true;
        }

        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
            : this(key)
        {
            _hidden = hidden;
        }

        public string Key { get; }
        public ColumnHeader Header { get; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Type DataType { get; internal set; } = typeof(string);

        public bool Hidden
        {
            get => _hidden;
            set { _hidden = value; Sync(); }
        }

        public EmbeddableEditorBase Editor
        {
            get => _editor;
            set { _editor = value; Band?.Grid?.Invalidate(); }
        }

        /// <summary>Sets the width to fit the header and, as the type says, the cells.</summary>
        public void PerformAutoResize(PerformAutoSizeType type, bool includeHeader)
        {
            if (ViewColumn == null)
                return;
            // PerformAutoSizeType.None looks at no rows, only the header (and its sort glyph).
            Font font = ViewColumn.DataGridView.ColumnHeadersDefaultCellStyle.Font ?? ViewColumn.DataGridView.Font;
            // The type and includeHeader arguments are ignored: the width always comes from the
            // caption plus room for the sort glyph. Infragistics measures the rows the type names
            // and leaves the header out when includeHeader is false.
            ViewColumn.Width = Math.Max(ViewColumn.MinimumWidth, TextRenderer.MeasureText(Header.Caption, font).Width + 24);
        }

        internal UltraGridBand Band { get; set; }
        internal bool IsBound { get; set; }
        internal DataGridViewColumn ViewColumn { get; set; }

        internal void Sync()
        {
            if (ViewColumn == null)
                return;
            ViewColumn.HeaderText = Header.Caption;
            ViewColumn.Visible = !_hidden;
            ViewColumn.DefaultCellStyle.Alignment = UltraGrid.Align(CellAppearance.TextHAlign);
            ViewColumn.HeaderCell.Style.Alignment = UltraGrid.Align(Header.Appearance.TextHAlign);
            int position = Header.VisiblePosition;
            if (position >= 0 && position < ViewColumn.DataGridView.Columns.Count)
                ViewColumn.DisplayIndex = position;
        }
    }

    public partial class ColumnHeader
    {
        private readonly UltraGridColumn _column;
        private string _caption;
        private int _visiblePosition = -1;

        internal ColumnHeader(UltraGridColumn column)
        {
            _column = column;
        }

        /// <summary>The key unless a caption was set.</summary>
        public string Caption
        {
            get => _caption ?? _column.Key;
            set { _caption = value; _column.Sync(); }
        }

        public int VisiblePosition
        {
            get => _visiblePosition;
            set { _visiblePosition = value; _column.Sync(); }
        }

        public Appearance Appearance { get; set; } = new Appearance();
    }
}
