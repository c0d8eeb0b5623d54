/*
 * Converts a cell value for display given its row; returns false to decline.
 */
namespace ControlTraffic
{
    public interface IDisplayDataFilter
    {
        bool Convert(IDataRow row, object value, out object result);
    }
}
