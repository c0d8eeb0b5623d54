// Stands in for the enums of Infragistics.UltraChart.Shared.Styles (Infragistics chart) that 004 uses.
namespace Infragistics.UltraChart.Shared.Styles
{
    /// <summary>
    /// Only LineChart is defined here, while UltraChart's ChartType lists many chart types.
    /// </summary>
    public enum ChartType { LineChart }

    public enum AxisTickStyle { Smart, Percentage }

    public enum AxisIntervalType { Minutes }

    public enum AxisItemLabelFormat { Custom }

    public enum NumericAxisType { Linear, Logarithmic }

    public enum NullHandling { Zero }

    public enum PaintElementType { None }

    public enum TextOrientation { Horizontal, VerticalLeftFacing }

    public enum AxisLabelLayoutBehaviors { Auto }

    public enum LineDrawStyle { Solid, Dot }

    public enum AxisRangeType { Automatic, Custom }

    public enum ColorModels { CustomRandom }

    public enum LegendLocation { Left }

    public enum TooltipDisplay { Never }

    /// <summary>The picture format of UltraChart.SaveTo(Stream, RenderingType).</summary>
    public enum RenderingType { Png, Jpeg, Gif, Bmp }
}
