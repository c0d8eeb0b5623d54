// Stands in for the enums of Infragistics.Win.UltraWinGrid (Infragistics UI suite) that the parts use.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SortIndicator { None, Ascending, Descending }

    public enum RefreshRow { FireInitializeRow }

    /// <summary>Which rows a column's auto-size looks at: None means the header alone.</summary>
    public enum PerformAutoSizeType { None }

    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

    public enum HeaderClickAction { Default, SortSingle, SortMulti }

    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

    public enum ScrollStyle { Immediate }

    public enum ViewStyle { SingleBand }
}
