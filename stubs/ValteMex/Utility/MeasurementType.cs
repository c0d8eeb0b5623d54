// Stand-in for ValteMex.Common.Utility.MeasurementType (the maker's common library): whether a
// byte count is an amount (Bytes) or an amount per second (BytesRate).
namespace ValteMex.Common.Utility
{
    public enum MeasurementType
    {
        Bytes,
        BytesRate
    }
}
