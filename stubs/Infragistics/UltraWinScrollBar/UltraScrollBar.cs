// Stands in for Infragistics.Win.UltraWinScrollBar.UltraScrollBar (Infragistics UI suite): a
// horizontal or vertical WinForms scroll bar (ScrollBarInfo.Orientation) whose Initialize takes
// the lowest and highest value it can be moved to.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public partial class UltraScrollBar : Control
    {
        private ScrollBar _bar;

        public UltraScrollBar()
        {
            ScrollBarInfo = new ScrollBarInfo(this);
            CreateBar();
        }

        public event ScrollEventHandler Scroll;

        public ScrollBarInfo ScrollBarInfo { get; }
        public Size NonAutoSize { get; set; }

        /// <summary>Disables the bar while it has no room to move.</summary>
        public bool AutoDisable
        {
            get => _autoDisable;
            set { _autoDisable = value; UpdateEnabled(); }
        }
        private bool _autoDisable;

        public int Value
        {
            get => _bar.Value;
            set => _bar.Value = Math.Max(_bar.Minimum, Math.Min(MaxValue, value));
        }

        /// <summary>Sets the range; max is the highest value the bar reaches.</summary>
        public void Initialize(int min, int max, int smallChange, int largeChange)
        {
            _bar.Minimum = min;
            _bar.LargeChange = Math.Max(1, largeChange);
            _bar.SmallChange = Math.Max(1, smallChange);
            _bar.Maximum = Math.Max(min, max) + _bar.LargeChange - 1;
            if (_bar.Value > MaxValue)
                _bar.Value = MaxValue;
            UpdateEnabled();
        }

        private int MaxValue => Math.Max(_bar.Minimum, _bar.Maximum - _bar.LargeChange + 1);

        internal void CreateBar()
        {
            ScrollBar old = _bar;
            _bar = ScrollBarInfo.Orientation == Orientation.Vertical ? (ScrollBar)new VScrollBar() : new HScrollBar();
            _bar.Dock = DockStyle.Fill;
            _bar.Scroll += (sender, e) => Scroll?.Invoke(this, e);
            if (old != null)
            {
                _bar.Minimum = old.Minimum;
                _bar.Maximum = old.Maximum;
                _bar.LargeChange = old.LargeChange;
                _bar.SmallChange = old.SmallChange;
                _bar.Value = old.Value;
                Controls.Remove(old);
                old.Dispose();
            }
            Controls.Add(_bar);
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            _bar.Enabled = ScrollBarInfo.Enabled && !(_autoDisable && MaxValue <= _bar.Minimum);
        }
    }

    public partial class ScrollBarInfo
    {
        private readonly UltraScrollBar _owner;
        private Orientation _orientation = Orientation.Horizontal;

        internal ScrollBarInfo(UltraScrollBar owner)
        {
            _owner = owner;
        }

        public bool Enabled { get; set; } = true;
        /// <summary>
        /// This stub only stores the value and nothing reads it, whereas in Infragistics a true
        /// value makes a click give the scroll bar focus.
        /// </summary>
        public bool SetFocusOnClick { get; set; }

        public Orientation Orientation
        {
            get => _orientation;
            set
            {
                if (_orientation == value)
                    return;
                _orientation = value;
                _owner.CreateBar();
            }
        }
    }
}
