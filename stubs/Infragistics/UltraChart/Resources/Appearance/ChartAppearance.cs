// Stands in for the chart-wide settings of the Infragistics chart (Infragistics.UltraChart.
// Resources.Appearance): data, title, legend, border, colours, effects, tooltips and the line
// chart's null handling.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
    /// <summary>
    /// SwapRowsAndColumns false: each data row is a line over the numeric columns; true: each
    /// numeric column is a line over the rows, labelled along X by the first other column.
    /// </summary>
    public partial class DataAppearance
    {
        private readonly Action _changed;
        private object _dataSource;
        private bool _swap;

        public DataAppearance(Action changed)
        {
            _changed = changed;
        }

        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; _changed(); }
        }

        public bool SwapRowsAndColumns
        {
            get => _swap;
            set { _swap = value; _changed(); }
        }
    }

    public partial class AreaChartAppearance
    {
        /// <summary>Zero: empty values are drawn as 0.</summary>
        public NullHandling NullHandling { get; set; }
    }

    public partial class TitleAppearance
    {
        private readonly Action _changed;
        private string _text = string.Empty;

        public TitleAppearance(Action changed)
        {
            _changed = changed;
        }

        public Font Font { get; set; }
        public StringAlignment HorizontalAlign { get; set; }

        public string Text
        {
            get => _text;
            set { _text = value ?? string.Empty; _changed(); }
        }
    }

    /// <summary>FormatString is the text of each entry, as an axis label's ItemFormatString.</summary>
    public partial class LegendAppearance
    {
        private readonly Action _changed;
        private string _formatString = "<ITEM_LABEL>";

        public LegendAppearance(Action changed)
        {
            _changed = changed;
        }

        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public LegendLocation Location { get; set; }
        public string MoreIndicatorText { get; set; } = string.Empty;
        public int SpanPercentage { get; set; } = 25;
        public bool Visible { get; set; }

        public string FormatString
        {
            get => _formatString;
            set { _formatString = value ?? string.Empty; _changed(); }
        }

        public void SetDirty(bool dirty)
        {
            if (dirty)
                _changed();
        }
    }

    public partial class BorderAppearance
    {
        public int CornerRadius { get; set; }
    }

    /// <summary>AlphaLevel is the opacity of the drawn lines.</summary>
    public partial class ColorAppearance
    {
        public byte AlphaLevel { get; set; } = 255;
        public ColorModels ModelStyle { get; set; }
    }

    public partial class EffectsAppearance
    {
        public Collection<object> Effects { get; } = new Collection<object>();
    }

    public partial class TooltipsAppearance
    {
        public TooltipDisplay Display { get; set; }
        public Color HighlightFillColor { get; set; }
        public Color HighlightOutlineColor { get; set; }
    }
}
