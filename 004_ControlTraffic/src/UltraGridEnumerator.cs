/*
 * Lazily yields the grid's header row first, then each visible data row in visible order; with
 * three visible rows the sequence has four items. A single GridRowItem is repointed at each row,
 * so each item must be consumed before moving on.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    internal class UltraGridEnumerator : IEnumerable<RowItem>
    {
        private readonly UltraGrid _grid;

        internal UltraGridEnumerator(UltraGrid grid)
        {
            _grid = grid;
        }

        #region IEnumerable<RowItem> Members

        public IEnumerator<RowItem> GetEnumerator()
        {
            UltraGridLayout layout = _grid.DisplayLayout;
            yield return new ColumnRowItem(layout);

            GridRowItem row = new GridRowItem();
            // The visible row count is read once, when enumeration first reaches this point.
            int rows = _grid.Rows.VisibleRowCount;

            for (int i = 0; i < rows; i++)
            {
                UltraGridRow r = _grid.Rows.GetRowAtVisibleIndex(i);
                row.Row = r;
                yield return row;
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
