/*
 * Turns a label value of type T into text, optionally using its data row.
 */
namespace ControlTraffic
{
    public interface ILabelFilter<T>
    {
        string FilterID { get; }
        string GetDisplayText(T inText, object row);
        string GetDisplayText(T inText);
    }
}
