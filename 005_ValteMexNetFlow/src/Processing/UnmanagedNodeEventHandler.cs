/*
 * Handler type for INodeCache.UnmanagedNodeWarning, receiving the sender and an
 * UnmanagedNodeEventArgs.
 */
namespace ValteMex.NetFlow.Processing
{
    internal delegate void UnmanagedNodeEventHandler(object sender, UnmanagedNodeEventArgs e);
}
