// Stands in for the axis settings of the Infragistics chart (Infragistics.UltraChart.Resources.
// Appearance): the axes X, X2, Y, Y2, Z, Z2 with their range, scroll scale, grid lines and labels.
// Changes that alter the picture redraw the chart.
using System;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
    public partial class AxisAppearance
    {
        public AxisAppearance(Action changed)
        {
            X = new AxisItem(changed);
            X2 = new AxisItem(changed);
            Y = new AxisItem(changed);
            Y2 = new AxisItem(changed);
            Z = new AxisItem(changed);
            Z2 = new AxisItem(changed);
        }

        public Color BackColor { get; set; }
        public PaintElement PE { get; set; } = new PaintElement();
        public AxisItem X { get; }
        public AxisItem X2 { get; }
        public AxisItem Y { get; }
        public AxisItem Y2 { get; }
        public AxisItem Z { get; }
        public AxisItem Z2 { get; }
    }

    public partial class AxisItem
    {
        private readonly Action _changed;
        private double _rangeMax;

        public AxisItem(Action changed)
        {
            _changed = changed;
            Labels = new AxisLabelAppearance(changed);
            ScrollScale = new ScrollScaleAppearance(changed);
        }

        /// <summary>
        /// Extent, LineThickness, Visible and the tickmark settings do not call the change callback
        /// that RangeMax and the scroll scale call. UltraChart shows a change to any axis setting
        /// on its next repaint.
        /// </summary>
        public int Extent { get; set; } = 40;
        public AxisLabelAppearance Labels { get; }
        public int LineThickness { get; set; } = 1;
        public GridlinesAppearance MajorGridLines { get; } = new GridlinesAppearance();
        public GridlinesAppearance MinorGridLines { get; } = new GridlinesAppearance();
        public NumericAxisType NumericAxisType { get; set; }
        public AxisRangeType RangeType { get; set; }
        public ScrollScaleAppearance ScrollScale { get; }
        public double TickmarkInterval { get; set; }
        public AxisIntervalType TickmarkIntervalType { get; set; }
        public AxisTickStyle TickmarkStyle { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>The end of the axis when RangeType is Custom.</summary>
        public double RangeMax
        {
            get => _rangeMax;
            set { _rangeMax = value; _changed(); }
        }
    }

    /// <summary>Scale is the shown part of the axis (0..1], Scroll where that part lies (0..1).</summary>
    public partial class ScrollScaleAppearance
    {
        private readonly Action _changed;
        private double _scale = 1;
        private double _scroll;
        private bool _visible;

        public ScrollScaleAppearance(Action changed)
        {
            _changed = changed;
        }

        public double Scale
        {
            get => _scale;
            set { _scale = value; _changed(); }
        }

        public double Scroll
        {
            get => _scroll;
            set { _scroll = value; _changed(); }
        }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; _changed(); }
        }
    }

    public partial class GridlinesAppearance
    {
        public byte AlphaLevel { get; set; } = 255;
        public Color Color { get; set; } = Color.Gainsboro;
        public LineDrawStyle DrawStyle { get; set; }
        public int Thickness { get; set; } = 1;
        public bool Visible { get; set; }
    }
}
