// Stands in for Infragistics.Win.UltraWinEditors (Infragistics UI suite): the numeric editor (a
// NumericUpDown whose Value is an int object), the combo editor (a ComboBox of ValueListItems whose
// Value is the chosen item's DataValue) and the option set (a group of radio buttons, one per item).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraNumericEditor : NumericUpDown
    {
        public UltraNumericEditor()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        /// <summary>
        /// Value is always an int here, so a fraction is dropped; the suite's editor gives a value
        /// of the type its NumericType names.
        /// </summary>
        public new object Value
        {
            get => (int)base.Value;
            set => base.Value = Math.Min(Maximum, Math.Max(Minimum, Convert.ToDecimal(value)));
        }

        public object MinValue
        {
            get => (int)Minimum;
            set => Minimum = Convert.ToDecimal(value);
        }

        public object MaxValue
        {
            get => (int)Maximum;
            set => Maximum = Convert.ToDecimal(value);
        }

        /// <summary>
        /// AlwaysInEditMode, PromptChar and SpinButtonDisplayStyle are only stored by this class,
        /// while the suite's editor shows the editor by them.
        /// </summary>
        public bool AlwaysInEditMode { get; set; }
        public char PromptChar { get; set; } = '_';
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        /// <summary>True while the editor's text box has the focus.</summary>
        public override bool Focused => base.Focused || Controls.Cast<Control>().Any(c => c.Focused);

        public void Copy() => TextBox?.Copy();
        public void Cut() => TextBox?.Cut();
        public void Paste() => TextBox?.Paste();

        private TextBox TextBox => Controls.OfType<TextBox>().FirstOrDefault();
    }

    public class ComboEditorItemsCollection : IEnumerable
    {
        private readonly UltraComboEditor _owner;

        internal ComboEditorItemsCollection(UltraComboEditor owner)
        {
            _owner = owner;
        }

        public int Count => _owner.ComboItems.Count;
        public ValueListItem this[int index] => (ValueListItem)_owner.ComboItems[index];

        public ValueListItem Add(object dataValue, string displayText)
        {
            var item = new ValueListItem { DataValue = dataValue, DisplayText = displayText };
            _owner.ComboItems.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator() => _owner.ComboItems.Cast<ValueListItem>().ToArray().GetEnumerator();
    }

    public class UltraComboEditor : ComboBox, System.ComponentModel.ISupportInitialize
    {
        private bool _readOnly;

        public UltraComboEditor()
        {
            Items = new ComboEditorItemsCollection(this);
            DropDownStyle = DropDownStyle.DropDownList;
        }

        public new ComboEditorItemsCollection Items { get; }
        internal ObjectCollection ComboItems => base.Items;

        public event EventHandler ValueChanged;

        /// <summary>The DataValue of the chosen item; setting it chooses the item of that value.</summary>
        public object Value
        {
            get => (SelectedItem as ValueListItem)?.DataValue;
            set => SelectedItem = base.Items.Cast<ValueListItem>().FirstOrDefault(i => i.HasValue(value));
        }

        public new DropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown;
            set => base.DropDownStyle = value == DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        public DropDownListAlignment DropDownListAlignment { get; set; }

        public ValueListSortStyle SortStyle
        {
            get => Sorted ? ValueListSortStyle.Ascending : ValueListSortStyle.None;
            // Any style but None sorts ascending, as ComboBox has no other order; the suite sorts
            // Descending in descending order.
            set => Sorted = value != ValueListSortStyle.None;
        }

        /// <summary>A read-only editor shows its value but cannot be changed.</summary>
        public bool ReadOnly
        {
            get => _readOnly;
            set
            {
                // The editor is disabled here, so it greys and cannot be focused, whereas the
                // suite's read-only editor stays enabled and only refuses changes.
                _readOnly = value;
                Enabled = !value;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }
    }

    public class OptionSetItemsCollection : IEnumerable
    {
        private readonly UltraOptionSet _owner;
        private readonly List<ValueListItem> _items = new List<ValueListItem>();

        internal OptionSetItemsCollection(UltraOptionSet owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;
        public ValueListItem this[int index] => _items[index];

        public void AddRange(ValueListItem[] items)
        {
            _items.AddRange(items);
            _owner.BuildButtons();
        }

        public IEnumerator GetEnumerator() => _items.ToArray().GetEnumerator();
    }

    /// <summary>One radio button per item, stacked; CheckedIndex is the checked one (-1 for none).</summary>
    public class UltraOptionSet : Panel, System.ComponentModel.ISupportInitialize
    {
        private int _checkedIndex = -1;
        private int _itemSpacingVertical;
        private int _textIndentation;

        public UltraOptionSet()
        {
            Items = new OptionSetItemsCollection(this);
        }

        public OptionSetItemsCollection Items { get; }

        public new UIElementBorderStyle BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid;
            // Every style but None and Default draws one single line, and the getter reads it back
            // as Solid; the suite draws each style and gives back the one set.
            set => base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default
                ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public int ItemSpacingVertical
        {
            get => _itemSpacingVertical;
            set { _itemSpacingVertical = value; BuildButtons(); }
        }

        public int TextIndentation
        {
            get => _textIndentation;
            set { _textIndentation = value; BuildButtons(); }
        }

        public int CheckedIndex
        {
            get => _checkedIndex;
            set
            {
                _checkedIndex = value;
                for (int i = 0; i < Controls.Count; i++)
                {
                    ((RadioButton)Controls[i]).Checked = i == value;
                }
            }
        }

        internal void BuildButtons()
        {
            SuspendLayout();
            Controls.Clear();
            int y = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                int index = i;
                var button = new RadioButton
                {
                    Text = Items[i].ToString(),
                    AutoSize = true,
                    Location = new Point(_textIndentation, y),
                    Checked = i == _checkedIndex,
                };
                button.CheckedChanged += (s, e) =>
                {
                    if (button.Checked)
                    {
                        _checkedIndex = index;
                    }
                };
                Controls.Add(button);
                y += button.PreferredSize.Height + _itemSpacingVertical;
            }
            ResumeLayout();
        }

        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }
    }
}
