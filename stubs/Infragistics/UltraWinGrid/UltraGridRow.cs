// Stands in for Infragistics.Win.UltraWinGrid.UltraGridRow, CellsCollection and UltraGridCell
// (Infragistics UI suite): a shown row and its cells, in the band's column order; a cell's Text is
// what the grid shows for it.
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridRow
    {
        internal UltraGridRow(UltraGrid grid, DataGridViewRow viewRow)
        {
            Grid = grid;
            ViewRow = viewRow;
            Cells = new CellsCollection(this);
        }

        internal UltraGrid Grid { get; }
        internal DataGridViewRow ViewRow { get; }
        /// <summary>
        /// Every row reports band 0 here, whereas in Infragistics a row of a child band reports its
        /// own band.
        /// </summary>
        public UltraGridBand Band => Grid.DisplayLayout.Bands[0];
        public CellsCollection Cells { get; }

        /// <summary>The position among the shown rows, in the order they are shown.</summary>
        public int VisibleIndex
        {
            get
            {
                int index = 0;
                foreach (DataGridViewRow row in Grid.ViewRows)
                {
                    if (row.Index == ViewRow.Index)
                        return ViewRow.Visible ? index : -1;
                    if (row.Visible)
                        index++;
                }
                return -1;
            }
        }
    }

    public partial class CellsCollection : IEnumerable
    {
        private readonly UltraGridRow _row;

        internal CellsCollection(UltraGridRow row)
        {
            _row = row;
        }

        public int Count => _row.Band.Columns.Count;

        public UltraGridCell this[int index] => new UltraGridCell(_row, _row.Band.Columns[index]);

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }
    }

    public partial class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public bool Hidden => Column.Hidden;
        public object Value
        {
            get => Column.ViewColumn == null ? null : Row.ViewRow.Cells[Column.ViewColumn.Index].Value;
            // A column without a view column gives null on read and drops writes here, whereas an
            // unbound Infragistics column keeps each cell's value.
            set
            {
                if (Column.ViewColumn != null)
                    Row.ViewRow.Cells[Column.ViewColumn.Index].Value = value;
            }
        }
        public string Text => Row.Grid.GetCellText(this, Value);
    }
}
