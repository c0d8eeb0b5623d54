// Stands in for Infragistics.Win.UltraWinGrid.RowsCollection (Infragistics UI suite): the rows a
// grid shows, by their shown position.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class RowsCollection
    {
        private readonly UltraGrid _grid;

        internal RowsCollection(UltraGrid grid)
        {
            _grid = grid;
        }

        public int VisibleRowCount => _grid.ViewRows.GetRowCount(DataGridViewElementStates.Visible);

        public UltraGridRow GetRowAtVisibleIndex(int visibleIndex)
        {
            int index = 0;
            foreach (DataGridViewRow row in _grid.ViewRows)
            {
                if (!row.Visible)
                    continue;
                if (index++ == visibleIndex)
                    return _grid.RowOf(row);
            }
            return null;
        }

        /// <summary>Raises InitializeRow for every row, then redraws the grid.</summary>
        public void Refresh(RefreshRow action)
        {
            foreach (DataGridViewRow row in _grid.ViewRows)
                _grid.RaiseInitializeRow(_grid.RowOf(row), true);
            _grid.Invalidate();
        }
    }
}
