// Stands in for the parts of Infragistics.Win (Infragistics UI suite) that 006 uses beyond those in
// ../Win: the further Appearance settings, the enums of the editors, tooltips and headers, and the
// ValueList members the toolbars and editors read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public enum GradientStyle { Default, None, Vertical, Horizontal }

    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord }

    public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled }

    public enum ButtonDisplayStyle { Always, OnMouseEnter, OnMouseEnterOrFocus, Never }

    public enum ToolTipDisplayStyle { Default, Standard, BalloonTip, Office2007, WindowsXP }

    public enum ToolTipImage { Default, None, Error, Info, Warning }

    public enum DropDownListAlignment { Default, Left, Center, Right }

    public enum DropDownStyle { Default, DropDown, DropDownList }

    public enum ValueListSortStyle { None, Ascending, Descending }

    public enum HeaderStyle { Default, Standard, WindowsXPCommand }

    public partial class Appearance
    {
        public Color BackColor2 { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color ForeColor { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public VAlign TextVAlign { get; set; }
        public Image ImageBackground { get; set; }
        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }

        public string TextHAlignAsString
        {
            get => TextHAlign.ToString();
            set => TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true);
        }

        public string TextVAlignAsString
        {
            get => TextVAlign.ToString();
            set => TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true);
        }
    }

    public partial class ValueList
    {
        public ValueList()
        {
        }

        /// <summary>A list with the given key (the designer's form).</summary>
        public ValueList(int key)
        {
            Key = key;
        }

        public int Key { get; }
    }

    public partial class ValueListItemsCollection : IEnumerable
    {
        public int Count => _items.Count;

        public ValueListItem this[int index] => _items[index];

        public void AddRange(ValueListItem[] items)
        {
            _items.AddRange(items);
        }

        public IEnumerator GetEnumerator() => _items.ToArray().GetEnumerator();

        internal IList<ValueListItem> Items => _items;
    }

    public partial class ValueListItem
    {
        /// <summary>
        /// True when the item's value is the given one; numbers and enum values match by number,
        /// so an int finds the item of the enum member with that value.
        /// </summary>
        internal bool HasValue(object value)
        {
            if (Equals(DataValue, value))
                return true;
            if (DataValue == null || value == null || !IsNumber(DataValue) || !IsNumber(value))
                return false;
            return Convert.ToDecimal(DataValue) == Convert.ToDecimal(value);
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Decimal: case TypeCode.Double: case TypeCode.Single:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>The shown text: DisplayText, else the value.</summary>
        public override string ToString() => DisplayText ?? Convert.ToString(DataValue) ?? string.Empty;
    }
}
