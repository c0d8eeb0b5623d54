// Stands in for Infragistics.Win.UltraWinGrid.ColumnsCollection (Infragistics UI suite): the
// columns of a band, found by key (case-insensitive). Bound columns follow the data source;
// unbound ones, added with Add, stay until the data source is reset to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnsCollection : IEnumerable
    {
        private readonly UltraGridBand _band;
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band)
        {
            _band = band;
        }

        public int Count => _columns.Count;

        public UltraGridColumn this[int index] => _columns[index];

        public int IndexOf(string key)
        {
            return _columns.FindIndex(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds an unbound column; a key that is already there throws.</summary>
        public UltraGridColumn Add(string key, string caption)
        {
            var column = new UltraGridColumn(key) { IsBound = false };
            column.Header.Caption = caption;
            Insert(column);
            return column;
        }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns)
                Insert(column);
        }

        public IEnumerator GetEnumerator()
        {
            return _columns.ToArray().GetEnumerator();
        }

        private void Insert(UltraGridColumn column)
        {
            if (IndexOf(column.Key) >= 0)
                throw new ArgumentException("Key already exists: " + column.Key);
            column.Band = _band;
            _columns.Add(column);
            _band.Grid?.BandColumnAdded(column);
        }

        /// <summary>
        /// Makes the bound columns those of the data source: columns whose key stays keep their
        /// settings, new ones are added in the source's order, vanished bound ones are removed.
        /// </summary>
        internal void Merge(PropertyDescriptorCollection properties)
        {
            foreach (UltraGridColumn column in _columns.ToArray())
            {
                if (column.IsBound && properties.Find(column.Key, true) == null)
                    Remove(column);
            }
            int position = 0;
            foreach (PropertyDescriptor property in properties)
            {
                int index = IndexOf(property.Name);
                UltraGridColumn column = index >= 0 ? _columns[index] : new UltraGridColumn(property.Name) { Band = _band };
                column.DataType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                _columns.Remove(column);
                _columns.Insert(position++, column);
            }
        }

        internal void Clear()
        {
            foreach (UltraGridColumn column in _columns.ToArray())
                Remove(column);
        }

        private void Remove(UltraGridColumn column)
        {
            _columns.Remove(column);
            _band.Grid?.HideColumn(column);
            column.Band = null;
        }
    }
}
