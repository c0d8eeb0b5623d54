/*
 * Base for one exported grid row: a sequence of CellItem objects with a visible-cell Count, an
 * Index, and a CellType that subclasses set internally. The non-generic enumerator forwards to the
 * typed one.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    public abstract class RowItem : IEnumerable<CellItem>
    {
        public abstract int Count { get; }
        public abstract int Index { get; }
        public abstract IEnumerator<CellItem> GetEnumerator();
        private GridEntityType _type;

        public GridEntityType CellType
        {
            get { return _type; }
            internal set { _type = value; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
