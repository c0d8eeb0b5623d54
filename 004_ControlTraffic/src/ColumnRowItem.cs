/*
 * Presents the header captions of the grid's first band as a row of Column cells, skipping hidden
 * columns. Its Index is always 0, and Count is the number of visible columns.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using System.Collections;

namespace ControlTraffic
{
    internal class ColumnRowItem : RowItem
    {
        private readonly UltraGridLayout _layout;
        private int _visibleColumns;

        public ColumnRowItem(UltraGridLayout layout)
        {
            CellType = GridEntityType.Column;
            _layout = layout;
            // The count is taken once here, so columns hidden or shown later are not reflected in
            // Count.
            _visibleColumns = GetVisibleColumnCount();
        }

        private int GetVisibleColumnCount()
        {
            int count = 0;

            foreach (UltraGridColumn column in _layout.Bands[0].Columns)
            {
                if (!column.Hidden)
                    count++;
            }

            return count;
        }

        public override int Count
        {
            get { return _visibleColumns; }
        }

        public override int Index
        {
            get { return 0; }
        }

        public override IEnumerator<CellItem> GetEnumerator()
        {
            // One CellItem is reused for every caption, so a caller must read each cell before
            // advancing.
            CellItem cell = new CellItem(GridEntityType.Column);
            ColumnsCollection columns = _layout.Bands[0].Columns;

            foreach (UltraGridColumn column in columns)
            {
                if (column.Hidden)
                    continue;

                cell.DisplayText = column.Header.Caption;
                yield return cell;
            }
        }
    }
}
