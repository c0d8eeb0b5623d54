// Stand-in for ValteMex.Common.Utility.UnitType (the maker's common library): the display units of
// a byte count. The first seven follow the order of the units list in 006's toolbar (0 = Bytes ...
// 6 = Gigabytes); Automatic picks the unit from the size of the value.
namespace ValteMex.Common.Utility
{
    public enum UnitType
    {
        Bytes = 0,
        Kilobits = 1,
        KBytes = 2,
        Megabits = 3,
        MBytes = 4,
        Gigabits = 5,
        GBytes = 6,
        Octets = 7,
        Automatic = 8
    }
}
