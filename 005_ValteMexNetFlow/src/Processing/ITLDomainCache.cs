/*
 * Finds a top-level domain within a string, returning it and an offset.
 */
namespace ValteMex.NetFlow.Processing
{
    internal interface ITLDomainCache
    {
        int TryFind(string str, out string tldStr, out int offset);
    }
}
