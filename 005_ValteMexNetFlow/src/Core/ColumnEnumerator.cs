/*
 * Lazily turns one DataTable column into a sequence of converted values. Each enumeration walks
 * the rows as they are at that moment, casts each stored value to TInput and passes it through the
 * converter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Provides an enumerator appropriate for converting from some column value to another type.
    /// </summary>
    /// <typeparam name="TInput">The type of the column values</typeparam>
    /// <typeparam name="TOutput">The output type</typeparam>
    internal class ColumnEnumerator<TInput, TOutput> : IEnumerable<TOutput>
    {
        private readonly DataTable _table;
        private readonly int _columnIndex;
        private readonly Converter<TInput, TOutput> _converter;

        public ColumnEnumerator(DataTable table, int columnIndex, Converter<TInput, TOutput> converter)
        {
            this._table = table;
            this._columnIndex = columnIndex;
            this._converter = converter;
        }

        public ColumnEnumerator(DataTable table, string columnName, Converter<TInput, TOutput> converter)
        {
            this._table = table;
            // An unknown column name gives -1, which fails only when enumeration reads the first
            // row.
            this._columnIndex = table.Columns.IndexOf(columnName);
            this._converter = converter;
        }

        public IEnumerator<TOutput> GetEnumerator()
        {
            foreach (DataRow row in this._table.Rows)
            {
                // The cast unboxes, so TInput must match the stored type exactly: an Int32 column
                // read as long throws, and so does DBNull unless TInput is object.
                yield return this._converter((TInput)row[this._columnIndex]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
