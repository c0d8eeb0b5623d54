/*
 * Wraps one UltraGridRow as a row of Data cells holding each visible cell's text and value; Index
 * is the row's visible index. Assigning Row recounts the visible cells, which lets one instance be
 * moved from row to row.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using System.Collections;

namespace ControlTraffic
{
    internal class GridRowItem : RowItem
    {
        private UltraGridRow _row;
        private int _visibleColumns;

        public GridRowItem()
        {
            // This form leaves the row unset, so Row must be assigned before Index or enumeration
            // are used.
            this.CellType = GridEntityType.Data;
        }

        public GridRowItem(UltraGridRow row)
            : this()
        {
            Row = row;
        }

        public override int Count
        {
            get { return _visibleColumns; }
        }

        public override int Index
        {
            get { return _row.VisibleIndex; }
        }

        internal UltraGridRow Row
        {
            get { return _row; }
            set
            {
                _row = value;
                // Count is refreshed only here, on each Row assignment.
                _visibleColumns = GetVisibleColumnCount();
            }
        }

        private int GetVisibleColumnCount()
        {
            int count = 0;
            foreach (UltraGridCell cell in _row.Cells)
            {
                if (!cell.Hidden)
                    count++;
            }

            return count;
        }

        public override IEnumerator<CellItem> GetEnumerator()
        {
            // One CellItem is overwritten on every step, so its text and value are valid only
            // until the next MoveNext.
            CellItem cell = new CellItem(GridEntityType.Data);

            foreach (UltraGridCell gridCell in _row.Cells)
            {
                if (gridCell.Hidden)
                    continue;

                cell.DisplayText = gridCell.Text;
                cell.Value = gridCell.Value;
                yield return cell;
            }
        }
    }
}
