// Stand-in for ValteMex.Common.Utility.DataType (the maker's common library): stored data counts
// in steps of 1024, network performance (link speeds, traffic) in steps of 1000.
namespace ValteMex.Common.Utility
{
    public enum DataType
    {
        Data,
        NetPerformance
    }
}
