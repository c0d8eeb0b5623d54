// Stands in for Infragistics.Win.ValueList, ValueListItemsCollection and ValueListItem
// (Infragistics UI suite): a list of values, each with the text shown for it.
using System.Collections.Generic;

namespace Infragistics.Win
{
    public partial class ValueList
    {
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }

    public partial class ValueListItemsCollection
    {
        private readonly List<ValueListItem> _items = new List<ValueListItem>();

        public ValueListItem Add(object dataValue, string displayText)
        {
            var item = new ValueListItem { DataValue = dataValue, DisplayText = displayText };
            _items.Add(item);
            return item;
        }
    }

    public partial class ValueListItem
    {
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
    }
}
