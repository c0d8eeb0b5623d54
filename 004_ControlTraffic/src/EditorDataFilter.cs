/*
 * Bridges an IDisplayDataFilter into Infragistics grid columns. The constructor builds one text
 * editor that uses this object as its data filter, and ApplyTo puts that same editor on a column.
 * Each display conversion points the shared DataRowQuery at the cell's row before asking the
 * filter.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    internal class EditorDataFilter : IEditorDataFilter
    {
        private EditorWithText _editor;
        private DataRowQuery _dataQuery;
        private readonly IDisplayDataFilter _filter;

        public EditorDataFilter(IDisplayDataFilter filter)
        {
            _dataQuery = new DataRowQuery();
            _filter = filter;
            _editor = new EditorWithText();
            _editor.DataFilter = this;
        }

        public void ApplyTo(UltraGridColumn column)
        {
            column.Editor = _editor;
        }

        #region IEditorDataFilter Members

        public object Convert(EditorDataFilterConvertArgs conversionArgs)
        {
            if (conversionArgs.Direction == ConversionDirection.EditorToDisplay)
            {
                _dataQuery.Row = (conversionArgs.Context as UltraGridCell).Row;

                object result;
                if (_filter.Convert(_dataQuery, conversionArgs.Value, out result))
                {
                    conversionArgs.Handled = true;
                    return result;
                }
            }

            // When the filter declines, or for any direction other than editor-to-display, Handled
            // is false so the grid falls back to its own conversion.
            conversionArgs.Handled = false;
            return null;
        }
        #endregion
    }
}
