/*
 * Declares how to find or add a category node keyed by a port and protocol pair.
 */
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal interface IApplicationsCategoryNode
    {
        ICategoryNode FindPort(ushort port, Protocol protocol);
        ICategoryNode AddPort(ushort port, Protocol protocol);
    }
}
