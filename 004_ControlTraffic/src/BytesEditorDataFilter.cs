/*
 * Formats byte counts as text for an Infragistics editor. Convert(EditorDataFilterConvertArgs)
 * handles only editor-to-display conversion of Int64 or Double values and passes them to
 * Convert(long). Convert(long) calls ByteFormatter either with the fixed Units or, when AutoScale
 * is set, with a flag saying whether the units are byte-based. Changing Units raises UnitsChanged,
 * so listeners such as an axis label filter can react.
 */
using System;
using Infragistics.Win;
using ValteMex.Common.Utility;

namespace ControlTraffic
{
    public class BytesEditorDataFilter : IEditorDataFilter
    {
        private UnitType _units = UnitType.Bytes;
        private bool _autoScale;
        private MeasurementType _measurementType;

        /// <summary>
        /// Raised only when Units actually changes value, not on every assignment of the same unit.
        /// </summary>
        public event EventHandler<EventArgs> UnitsChanged;

        public BytesEditorDataFilter(UnitType units)
        {
            // _units starts as Bytes, so passing Bytes here raises no UnitsChanged; any other unit
            // raises it, though no handler can be attached yet.
            this.Units = units;
        }

        public UnitType Units
        {
            get
            {
                return _units;
            }

            set
            {
                if (_units != value)
                {
                    _units = value;
                    RaiseUnitsChanged();
                }
            }
        }

        public MeasurementType MeasurementType
        {
            get { return _measurementType; }
            set { _measurementType = value; }
        }

        public bool AutoScale
        {
            get { return _autoScale; }
            set
            {
                _autoScale = value;
            }
        }

        #region IEditorDataFilter Members

        public virtual object Convert(EditorDataFilterConvertArgs convertArgs)
        {
            if (convertArgs.Direction == ConversionDirection.EditorToDisplay)
            {
                convertArgs.Handled = true;

                // Null and DBNull show as an empty cell while the conversion is still marked
                // handled.
                if (convertArgs.Value == null || convertArgs.Value == System.DBNull.Value)
                    return string.Empty;
                else if (convertArgs.Value is Int64 || convertArgs.Value is Double)
                {
                    // A Double is rounded to the nearest whole number with ties to even, so 2.5
                    // becomes 2 and 3.5 becomes 4.
                    long val = System.Convert.ToInt64(convertArgs.Value);
                    return Convert(val);
                }
                else
                    convertArgs.Handled = false;
            }
            else
                convertArgs.Handled = false;

            // Any other value type or direction returns null with Handled false, leaving the
            // editor to do its own conversion.
            return null;
        }

        #endregion

        public string Convert(long value)
        {
			string text;
			if (_autoScale)
			{
				// With AutoScale on, ByteFormatter picks the unit itself; it gets only
				// DisplayBytes, not the exact unit.
				text = ByteFormatter.Format(value, DataType.NetPerformance, _measurementType, this.DisplayBytes);
			}
			else
			{
				text = ByteFormatter.Format(value, DataType.NetPerformance, this._units, this._measurementType);
			}
			return text;
        }

        #region Private Methods

        private bool DisplayBytes
        {
            get
            {
                // Octets and the four byte multiples count as byte units; any other UnitType gives
                // false.
                switch (_units)
                {
                    case UnitType.Octets:
                    case UnitType.Bytes:
                    case UnitType.KBytes:
                    case UnitType.MBytes:
                    case UnitType.GBytes:
                        return true;
                }

                return false;
            }
        }

        private void RaiseUnitsChanged()
        {
            if (UnitsChanged != null)
            {
                UnitsChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
