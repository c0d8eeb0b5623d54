// Stands in for Infragistics.Win.UltraWinGrid.UltraGridLayout and its setting objects
// (Infragistics UI suite): the bands and the look and behaviour of a grid.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        internal UltraGridLayout(UltraGrid grid)
        {
            Grid = grid;
            Bands = new BandsCollection(this);
        }

        internal UltraGrid Grid { get; }
        public BandsCollection Bands { get; }
        /// <summary>The designer's way to add the bands it recorded.</summary>
        public BandsCollection BandsSerializer => Bands;
        public Appearance Appearance { get; set; } = new Appearance();
        public AutoFitStyle AutoFitStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
    }

    public partial class BandsCollection
    {
        private readonly UltraGridLayout _layout;
        private readonly List<UltraGridBand> _bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGridLayout layout)
        {
            _layout = layout;
        }

        /// <summary>A grid always has its band 0, made on first use if no band was added.</summary>
        public UltraGridBand this[int index]
        {
            get
            {
                if (index == 0 && _bands.Count == 0)
                    Add(new UltraGridBand("Band 0", -1));
                return _bands[index];
            }
        }

        public void Add(UltraGridBand band)
        {
            band.Grid = _layout.Grid;
            _bands.Add(band);
        }
    }

    public partial class EmptyRowSettings
    {
        public bool ShowEmptyRows { get; set; }
    }

    public partial class UltraGridOverride
    {
        public DefaultableBoolean AllowUpdate { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
    }
}
