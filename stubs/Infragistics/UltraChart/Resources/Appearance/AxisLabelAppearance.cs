// Stands in for Infragistics.UltraChart.Resources.Appearance.AxisLabelAppearance (Infragistics
// chart): the labels of an axis. ItemFormatString holds the label text with <TOKEN> or
// <TOKEN:format> parts that the chart fills in (or hands to the LabelHash renderer of that ID).
using System;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
    public partial class AxisLabelAppearance
    {
        private readonly Action _changed;
        private string _itemFormatString = string.Empty;
        private AxisItemLabelFormat _itemFormat;

        public AxisLabelAppearance(Action changed)
        {
            _changed = changed;
        }

        /// <summary>
        /// Font, colour, alignment, orientation and Visible are set without calling the change
        /// callback here. In UltraChart, a change to any of them shows when the chart repaints.
        /// </summary>
        public Font Font { get; set; }
        public Color FontColor { get; set; } = Color.Black;
        public StringAlignment HorizontalAlign { get; set; }
        public StringAlignment VerticalAlign { get; set; }
        public TextOrientation Orientation { get; set; }
        public LabelLayoutAppearance Layout { get; } = new LabelLayoutAppearance();
        public AxisSeriesLabelAppearance SeriesLabels { get; } = new AxisSeriesLabelAppearance();
        public bool Visible { get; set; } = true;

        public AxisItemLabelFormat ItemFormat
        {
            get => _itemFormat;
            set { _itemFormat = value; _changed(); }
        }

        public string ItemFormatString
        {
            get => _itemFormatString;
            set { _itemFormatString = value ?? string.Empty; _changed(); }
        }

        /// <summary>Marks the labels for drawing again.</summary>
        public void SetDirty(bool dirty)
        {
            if (dirty)
                _changed();
        }
    }

    public partial class LabelLayoutAppearance
    {
        public AxisLabelLayoutBehaviors Behavior { get; set; }
        public int Padding { get; set; }
    }

    public partial class AxisSeriesLabelAppearance
    {
        public Font Font { get; set; }
        public Color FontColor { get; set; }
        public string FormatString { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public StringAlignment VerticalAlign { get; set; }
        public TextOrientation Orientation { get; set; }
        public LabelLayoutAppearance Layout { get; } = new LabelLayoutAppearance();
    }
}
