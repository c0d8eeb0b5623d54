/*
 * Formats double values as percentages, adding decimal places as the value shrinks so small shares
 * don't show as 0%; any other value is passed through unchanged and false is returned.
 */
using System;
using ControlTraffic;
using ValteMex.NetFlow.Core;
using ValteMex.Common;

namespace ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters
{
    class TrafficDisplayFilter : IDisplayDataFilter
    {
        public bool Convert(IDataRow row, object value, out object result)
        {
            if ((value != null) && (value is double))
            {
                double doubleValue = (double) value;
                string format = "{0:#}%";

                // Examples: 0.005 gives 0.005%, 0.05 gives 0.05%, 0.5 gives 0.5%, and 42.7 rounds
                // to 43%.
                if (doubleValue < 0.01)
                {
                    format = "{0:0.###}%";
                }
                else if (doubleValue < 0.1)
                {
                    format = "{0:0.##}%";
                }
                else if (doubleValue < 1)
                {
                    format = "{0:0.#}%";
                }


                result = string.Format(format, value);
                return true;
            }

            result = value;
            return false;
        }
    }
}
