// Stands in for Infragistics.Win.UltraWinStatusBar (Infragistics UI suite): the status bar, a
// StatusStrip with one label per panel, found by key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Fixed = 0, Automatic = 1, Adjustable = 2, Spring = 3 }

    public class UltraStatusPanel
    {
        private readonly ToolStripStatusLabel _label = new ToolStripStatusLabel { BorderSides = ToolStripStatusLabelBorderSides.All };
        private Appearance _appearance = new Appearance();
        private PanelSizingMode _sizingMode;
        private Size _padding;
        private int _width;

        public string Key { get; set; }

        public string Text
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        public string ToolTipText
        {
            get => _label.ToolTipText;
            set => _label.ToolTipText = value;
        }

        public bool Visible
        {
            get => _label.Available;
            set => _label.Available = value;
        }

        /// <summary>
        /// Stored only: this stub never wraps a panel's text, whereas the suite wraps it over
        /// several lines when this is True.
        /// </summary>
        public DefaultableBoolean WrapText { get; set; }

        public PanelSizingMode SizingMode
        {
            get => _sizingMode;
            set { _sizingMode = value; Layout(); }
        }

        public int Width
        {
            get => _width;
            set { _width = value; Layout(); }
        }

        /// <summary>Room left and right (Width) and above and below (Height) the content.</summary>
        public Size Padding
        {
            get => _padding;
            set { _padding = value; _label.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        public Appearance Appearance
        {
            get => _appearance;
            set
            {
                _appearance = value ?? new Appearance();
                // Only the image, the horizontal text alignment and a non-empty fore colour reach
                // the label; the back colour and vertical alignment of the Appearance are dropped,
                // though the suite draws them.
                _label.Image = _appearance.Image as Image;
                _label.TextAlign = _appearance.TextHAlign == HAlign.Center ? ContentAlignment.MiddleCenter
                    : _appearance.TextHAlign == HAlign.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                _label.ImageAlign = ContentAlignment.MiddleLeft;
                _label.TextImageRelation = TextImageRelation.ImageBeforeText;
                if (!_appearance.ForeColor.IsEmpty)
                    _label.ForeColor = _appearance.ForeColor;
            }
        }

        internal ToolStripStatusLabel Label => _label;

        private void Layout()
        {
            _label.Spring = _sizingMode == PanelSizingMode.Spring;
            // Adjustable is laid out like Fixed, so the user cannot drag a panel's width here,
            // unlike the suite, where an Adjustable panel is resized by the user.
            _label.AutoSize = _sizingMode != PanelSizingMode.Fixed && _sizingMode != PanelSizingMode.Adjustable && !_label.Spring;
            if (_width > 0 && _sizingMode != PanelSizingMode.Spring)
            {
                if (_label.AutoSize)
                {
                    _label.AutoSize = false;
                }
                _label.Width = _width;
            }
            _label.TextAlign = _label.Spring ? ContentAlignment.MiddleLeft : _label.TextAlign;
        }
    }

    public class StatusPanelsCollection : IEnumerable
    {
        private readonly UltraStatusBar _bar;
        private readonly List<UltraStatusPanel> _panels = new List<UltraStatusPanel>();

        internal StatusPanelsCollection(UltraStatusBar bar)
        {
            _bar = bar;
        }

        public int Count => _panels.Count;
        public UltraStatusPanel this[int index] => _panels[index];
        public UltraStatusPanel this[string key] => _panels.Find(p => p.Key == key) ?? throw new KeyNotFoundException("No panel with the key " + key);

        public int IndexOf(string key) => _panels.FindIndex(p => p.Key == key);

        public UltraStatusPanel Add(UltraStatusPanel panel)
        {
            _panels.Add(panel);
            _bar.Items.Add(panel.Label);
            return panel;
        }

        public void AddRange(UltraStatusPanel[] panels)
        {
            foreach (UltraStatusPanel panel in panels)
            {
                Add(panel);
            }
        }

        public IEnumerator GetEnumerator() => _panels.ToArray().GetEnumerator();
    }

    public class UltraStatusBar : StatusStrip
    {
        public UltraStatusBar()
        {
            Panels = new StatusPanelsCollection(this);
            SizingGrip = true;
        }

        public StatusPanelsCollection Panels { get; }
    }
}
