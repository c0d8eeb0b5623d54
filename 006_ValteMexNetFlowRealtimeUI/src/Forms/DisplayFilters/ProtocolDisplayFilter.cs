/*
 * Turns protocol numbers into Protocol enum names for display. Convert handles raw cell values,
 * and GetDisplayText handles label strings. A number with no enum member gives null, and text that
 * does not parse as an integer is returned unchanged.
 */
using System;
using ControlTraffic;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters
{
    /// <summary>
    /// This class will be use to show protocol value into the different control.
    /// </summary>
    internal class ProtocolDisplayFilter : IDisplayDataFilter, ILabelFilter<string>
    {
        public bool Convert(IDataRow row, object value, out object result)
        {
            result = null;

            if (value == null)
                return false;

            // A non-null value always reports success, even when GetName finds no member and
            // result ends up null.
            result = Enum.GetName(typeof(Protocol), value);
            return true;
        }

        public string FilterID
        {
            get { return "PROTOCOL_VALUE"; }
        }

        public string GetDisplayText(string inText)
        {
            return GetDisplayText(inText, null);
        }

        /// <summary>
        /// The row argument is ignored; only the text decides the result.
        /// </summary>
        public string GetDisplayText(string inText, object row)
        {
            int protocolID;
            if (Int32.TryParse(inText, out protocolID))
                return Enum.GetName(typeof(Protocol), protocolID);
            return inText;
        }
       
    }
}
