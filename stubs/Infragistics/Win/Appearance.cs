// Stands in for Infragistics.Win.Appearance (Infragistics UI suite): the colours, image and
// alignments that a control or a grid part is drawn with.
using System.Drawing;

namespace Infragistics.Win
{
    public partial class Appearance
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public object Image { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public HAlign TextHAlign { get; set; }
    }
}
