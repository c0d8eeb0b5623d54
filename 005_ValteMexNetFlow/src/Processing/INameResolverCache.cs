/*
 * An interface with no members, implemented by NameResolverCache.
 */
namespace ValteMex.NetFlow.Processing
{
    public interface INameResolverCache
    {
    }
}
