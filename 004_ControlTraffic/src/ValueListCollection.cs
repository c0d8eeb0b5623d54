/*
 * Builds an Infragistics ValueList while also keeping each added item keyed by its value. A
 * duplicate value makes the dictionary throw after the item has already been added to the list.
 */
using System.Collections.Generic;
using Infragistics.Win;

namespace ControlTraffic
{
    public class ValueListCollection
    {
        private ValueList _valueList = new ValueList();
        private Dictionary<object, ValueListItem> _dict = new Dictionary<object, ValueListItem>();

        public void Add(object value, string text)
        {
            ValueListItem item = _valueList.ValueListItems.Add(value, text);
            _dict.Add(value, item);
        }

        internal ValueList ValueList { get { return _valueList; } }
    }
}
