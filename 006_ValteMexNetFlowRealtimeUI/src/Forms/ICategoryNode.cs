/*
 * Describes one node of a category tree: its category, editable text and attached value, how to
 * find or add nodes by value, and whether it is a root.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlowRealtime.UI.Properties;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public interface ICategoryNode
    {
        NetFlowDataCategory Category { get; }
        string Text { get; set; }
        object Value { get; }

        ICategoryNode FindNode(object value);
        ICategoryNode AddNode(string text, object value);

        bool IsRootNode { get; }
    }
}
