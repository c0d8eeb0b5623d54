// Stands in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics UI suite): one level of
// a grid's data with its columns.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection(this);
        }

        public string Key { get; }
        public ColumnsCollection Columns { get; }
        internal UltraGrid Grid { get; set; }
    }
}
