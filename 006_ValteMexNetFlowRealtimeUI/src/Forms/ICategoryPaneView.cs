/*
 * Defines a pane that groups nodes by NetFlowDataCategory. It exposes the selected category and
 * node, finds or adds nodes within a category, and raises an event when the selected node changes.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal interface ICategoryPaneView
    {
        NetFlowDataCategory SelectedCategory { get; }
        ICategoryNode GetTopLevelNode(NetFlowDataCategory category);
        ICategoryNode FindNode(NetFlowDataCategory category, object value);
        ICategoryNode AddNode(NetFlowDataCategory category, string text, object value);
        ICategoryNode SelectedNode { get; }

        event EventHandler<SelectedCategoryNodeChanged> SelectedCategoryNodeChanged;
    }
}
