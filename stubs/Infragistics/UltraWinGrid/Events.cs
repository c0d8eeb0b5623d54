// Stands in for the grid events of Infragistics.Win.UltraWinGrid (Infragistics UI suite):
// InitializeLayout when a data source is bound, InitializeRow when a row is created or refreshed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public partial class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; }
    }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public partial class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize)
        {
            Row = row;
            ReInitialize = reInitialize;
        }

        public UltraGridRow Row { get; }
        public bool ReInitialize { get; }
    }
}
