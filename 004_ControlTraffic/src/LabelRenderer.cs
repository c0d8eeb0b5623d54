/*
 * Renders a chart label through an ILabelFilter. It reads the label value from the context table
 * under the configured key. When the chart supplies a DATA_ROW index, it looks up the matching row
 * in the grid's data source so the filter can format with that row. Any failure in the row lookup
 * or in the row-aware call falls back to the value-only overload.
 */
using System.Collections;
using System.ComponentModel;
using Infragistics.UltraChart.Resources;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    internal class LabelRenderer<T> : IRenderLabel
    {
        private readonly string _context;
        private readonly ILabelFilter<T> _filter;
        private readonly UltraGrid _owner;

        public LabelRenderer(string context, ILabelFilter<T> filter, UltraGrid dataSourceOwner)
        {
            _context = context;
            _filter = filter;
            _owner = dataSourceOwner;
        }

        #region IRenderLabel Members

        public string ID
        {
            get { return _filter.FilterID; }
        }

        public string ToString(Hashtable Context)
        {
            object inText = Context[_context];
            object dataSource = null;
            object row = null;
            if (Context.ContainsKey("DATA_ROW") && _owner.DataSource != null)
            {
                // An IListSource such as a DataTable is resolved to its list, for a DataTable its
                // default view, so rows can be indexed.
                if (_owner.DataSource is IListSource)
                    dataSource = (_owner.DataSource as IListSource).GetList();
                else
                    dataSource = _owner.DataSource;

                try
                {
                    int i = System.Convert.ToInt32(Context["DATA_ROW"]);
                    if (dataSource is IEnumerable)
                    {
                        if (dataSource is IList)
                        {
                            IList list = dataSource as IList;
                            // An index past the end leaves row null, which selects the value-only
                            // formatting below.
                            if (i < list.Count)
                                row = list[i];
                        }
                        else
                        {
                            // Non-list sources are walked from the start, so finding row i takes
                            // i+1 steps.
                            IEnumerator enumerator = ((IEnumerable)dataSource).GetEnumerator();
                            enumerator.Reset();
                            int j = 0;
                            while (enumerator.MoveNext())
                            {
                                if (j == i)
                                {
                                    row = enumerator.Current;
                                    break;
                                }
                                j++;
                            }
                        }
                    }
                }
                catch
                { }
            }

            // This unboxing cast needs the context value to be exactly a boxed T, so a boxed int
            // does not become a double. It sits outside the try blocks, so an InvalidCastException
            // reaches the caller.
            T value = (T)inText;
            if (row != null)
            {
                try
                {
                    return _filter.GetDisplayText(value, row);
                }
                catch
                { }
            }

            return _filter.GetDisplayText(value);
        }

        #endregion
    }
}
