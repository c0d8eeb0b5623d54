// Stands in for the parts of Infragistics.Win.Misc (Infragistics UI suite) that 006 uses beyond
// those in ../Misc: the label, and the border and appearance settings of the group box.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// BorderStyle and HeaderBorderStyle are only stored in this stub; Infragistics draws the box's
    /// border and header in these styles.
    /// </summary>
    public enum GroupBoxBorderStyle { Default, None, Rectangular, Rectangular3D, RectangularInset, RectangularSolid, RectangularDouble }

    public partial class UltraGroupBox
    {
        private Appearance _appearance = new Appearance();

        public GroupBoxBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle HeaderBorderStyle { get; set; }

        /// <summary>The box's background colour and image.</summary>
        public Appearance Appearance
        {
            get => _appearance;
            set
            {
                _appearance = value ?? new Appearance();
                if (!_appearance.BackColor.IsEmpty)
                    BackColor = _appearance.BackColor;
                if (!_appearance.ForeColor.IsEmpty)
                    ForeColor = _appearance.ForeColor;
                BackgroundImage = (_appearance.Image as Image) ?? _appearance.ImageBackground;
                BackgroundImageLayout = _appearance.ImageBackgroundStyle == ImageBackgroundStyle.Tiled ? ImageLayout.Tile
                    : _appearance.ImageBackgroundStyle == ImageBackgroundStyle.Stretched ? ImageLayout.Stretch : ImageLayout.None;
                Invalidate();
            }
        }
    }

    /// <summary>A WinForms Label that takes its colours, alignment and image from an Appearance.</summary>
    public partial class UltraLabel : Label
    {
        private Appearance _appearance = new Appearance();

        public Appearance Appearance
        {
            get => _appearance;
            set
            {
                _appearance = value ?? new Appearance();
                if (!_appearance.BackColor.IsEmpty)
                    BackColor = _appearance.BackColor;
                if (!_appearance.ForeColor.IsEmpty)
                    ForeColor = _appearance.ForeColor;
                Image = (_appearance.Image as Image) ?? _appearance.ImageBackground;
                ImageAlign = Align(_appearance.ImageHAlign, _appearance.ImageVAlign);
                TextAlign = Align(_appearance.TextHAlign, _appearance.TextVAlign);
                if (_appearance.ImageBackground != null)
                {
                    BackgroundImage = _appearance.ImageBackground;
                    BackgroundImageLayout = _appearance.ImageBackgroundStyle == ImageBackgroundStyle.Tiled ? ImageLayout.Tile : ImageLayout.Stretch;
                }
            }
        }

        private static ContentAlignment Align(HAlign h, VAlign v)
        {
            int column = h == HAlign.Center ? 1 : h == HAlign.Right ? 2 : 0;
            int row = v == VAlign.Middle ? 1 : v == VAlign.Bottom ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + column));
        }
    }
}
