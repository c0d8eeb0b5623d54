// Stands in for Infragistics.UltraChart.Resources.Appearance.PaintElement and GradientEffect
// (Infragistics chart): the fill of a chart area and a drawing effect.
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
    public partial class PaintElement
    {
        public PaintElementType ElementType { get; set; }
        public Color Fill { get; set; }
    }

    public partial class GradientEffect
    {
    }
}
