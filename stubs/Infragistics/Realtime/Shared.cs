// Stands in for Infragistics.Shared.IKeyedSubObject (Infragistics UI suite): an object of a keyed
// collection, such as a toolbar tool.
namespace Infragistics.Shared
{
    public interface IKeyedSubObject
    {
        string Key { get; }
    }
}
