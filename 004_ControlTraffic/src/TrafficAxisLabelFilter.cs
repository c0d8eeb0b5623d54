/*
 * Formats chart axis values with the same BytesEditorDataFilter used for the grid, so axis labels
 * follow its units and scaling. When the units change, it sets the axis label format to Custom.
 */
using System;
using System.Text;
using ValteMex.Common.Utility;
using Infragistics.UltraChart.Resources.Appearance;

namespace ControlTraffic
{
    internal class TrafficAxisLabelFilter : ILabelFilter<double>
    {
        private readonly AxisLabelAppearance _labelAppearance;
        private readonly BytesEditorDataFilter _dataFilter;

        public TrafficAxisLabelFilter(AxisLabelAppearance labelAppearance, BytesEditorDataFilter dataFilter)
        {
            _labelAppearance = labelAppearance;
            _dataFilter = dataFilter;
            // From here on, the data filter's event holds a reference to this object.
            _dataFilter.UnitsChanged += new EventHandler<EventArgs>(UnitsChanged);
        }

        #region ILabelFilter<double> Members

        public string FilterID
        {
            get
            {
                // This is the ID that LabelRenderer reports for the label.
                return "CUSTOM_BYTE";
            }
        }

        /// <summary>
        /// The row is ignored; the double is rounded to the nearest long, so 1023.6 becomes 1024
        /// before formatting.
        /// </summary>
        public string GetDisplayText(double value, object row)
        {
            return GetDisplayText(Convert.ToInt64(value));
        }

        public string GetDisplayText(double value)
        {
            return GetDisplayText(Convert.ToInt64(value));
        }

        #endregion

        public string GetDisplayText(long value)
        {
            return _dataFilter.Convert(value);
        }

        void UnitsChanged(object sender, EventArgs e)
        {
            _labelAppearance.ItemFormat = Infragistics.UltraChart.Shared.Styles.AxisItemLabelFormat.Custom;
        }
    }
}
