/*
 * Shows NetFlow data categories as a tree, with one top-level CategoryNode per category, and
 * reports selection changes through SelectedCategoryNodeChanged. Initialize builds the five
 * top-level nodes and a dictionary from category to node. Every later lookup, find and add goes
 * through that dictionary, so Initialize must run first or those calls fail on a null dictionary.
 * Child nodes are created and searched by the top-level node itself through its AddNode and
 * FindNode. A right-click selects the node under the cursor, so it changes the selection and
 * raises the same event as a left click.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Tree like control which displays NetFlow data categories on the left side of the window.
    /// By default there are five top-level nodes: Applications, Conversations, Domains, Endpoints and Protocols.
    /// Applications is different as it contains child nodes of application data objects (Services).
    /// </summary>
    internal class CategoryPaneView : UltraTree, ICategoryPaneView
    {
        /// <summary>
        /// Raised after every selection change. The node is null when nothing is selected or when
        /// the first selected node is not a CategoryNode.
        /// </summary>
        public event EventHandler<SelectedCategoryNodeChanged> SelectedCategoryNodeChanged;

        public CategoryPaneView()
        {    
        }

        /// <summary>
        /// Keeps the registry, which only the Applications node receives, and creates the
        /// dictionary before it is filled.
        /// </summary>
        public void Initialize(IServiceRegistry serviceRegistry)
        {
            _serviceRegistry = serviceRegistry;
            _categoryNodes = new Dictionary<NetFlowDataCategory, CategoryNode>();
            PopulateTopLevelNodes();
        }

        /// <summary>
        /// Each node goes into both the dictionary, keyed by its Category, and the tree's Nodes,
        /// and insertion order here is display order. Dictionary.Add throws if two nodes report the
        /// same category. Applications uses its own node type built with the registry, while the
        /// other four are plain CategoryNode instances from CreateNode.
        /// </summary>
        private void PopulateTopLevelNodes()
        {
            CategoryNode applicationNode = new ApplicationsCategoryNode(_serviceRegistry);
            applicationNode.Text = Strings.Applications;
            applicationNode.LeftImages.Add(Properties.Resources.Application);
            _categoryNodes.Add(applicationNode.Category, applicationNode);
            Nodes.Add(applicationNode);

            CategoryNode conversationNode = CreateNode(Strings.Conversations, NetFlowDataCategory.Conversations);
            conversationNode.LeftImages.Add(Properties.Resources.Conversations);
            _categoryNodes.Add(conversationNode.Category, conversationNode);
            Nodes.Add(conversationNode);

            CategoryNode domainNode = CreateNode(Strings.Domains, NetFlowDataCategory.Domains);
            domainNode.LeftImages.Add(Properties.Resources.Domains);
            _categoryNodes.Add(domainNode.Category, domainNode);
            Nodes.Add(domainNode);

            CategoryNode endpointNode = CreateNode(Strings.Endpoints, NetFlowDataCategory.Endpoints);
            endpointNode.LeftImages.Add(Properties.Resources.Endpoints);
            _categoryNodes.Add(endpointNode.Category, endpointNode);
            Nodes.Add(endpointNode);

            CategoryNode protocolNode = CreateNode(Strings.Protocols, NetFlowDataCategory.Protocols);
            protocolNode.LeftImages.Add(Properties.Resources.Protocols);
            _categoryNodes.Add(protocolNode.Category, protocolNode);
            Nodes.Add(protocolNode);
        }

        private static CategoryNode CreateNode(string text, NetFlowDataCategory category)
        {
            CategoryNode node = new CategoryNode(category);
            node.Text = text;
            return node;
        }

        /// <summary>
        /// Looks only at the first selected node. It returns None when the selection is empty or
        /// when that node is not a CategoryNode.
        /// </summary>
        private NetFlowDataCategory GetSelectedCategory()
        {
            if (0 == SelectedNodes.Count)
                return NetFlowDataCategory.None;

            CategoryNode categoryNode = SelectedNodes[0] as CategoryNode;
            if (null != categoryNode)
                return categoryNode.Category;

            return NetFlowDataCategory.None;
        }

        /// <summary>
        /// Returns null for a category that has no top-level node, because TryGetValue leaves the
        /// out value at its default.
        /// </summary>
        public CategoryNode GetTopLevelNode(NetFlowDataCategory category)
        {
            CategoryNode node;
            _categoryNodes.TryGetValue(category, out node);
            return node;
        }

        private void RaiseSelectionChanged(CategoryNode selectedNode)
        {
            if (SelectedCategoryNodeChanged != null)
                SelectedCategoryNodeChanged(this, new SelectedCategoryNodeChanged(selectedNode));
        }

        /// <summary>
        /// Only the first of the new selections is reported. The custom event is raised before
        /// base.OnAfterSelect runs.
        /// </summary>
        protected override void OnAfterSelect(SelectEventArgs e)
        {
            CategoryNode node = null;
            if (e.NewSelections.Count > 0)
                node = e.NewSelections[0] as CategoryNode;

            RaiseSelectionChanged(node);
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// A right-click on an unselected node clears the selection and makes that node the active
        /// and only selected one, which raises the selection event. A right-click on a node that is
        /// already selected leaves a multi-selection intact.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UltraTreeNode node = GetNodeFromPoint(e.X, e.Y);
                if (node != null && !node.Selected)
                {
                    SelectedNodes.Clear();
                    ActiveNode = node;
                    node.Selected = true;
                }   
            }
            base.OnMouseDown(e);
        }

        #region ICategoryPaneView  Members

        public NetFlowDataCategory SelectedCategory
        {
            get { return GetSelectedCategory(); }
        }

        /// <summary>
        /// As with SelectedCategory, only the first selected node counts. The result is null when
        /// nothing is selected or when that node is not an ICategoryNode.
        /// </summary>
        public ICategoryNode SelectedNode
        {
            get
            {
                if (SelectedNodes.Count == 0)
                    return null;
                return SelectedNodes[0] as ICategoryNode;
            }
        }

        /// <summary>
        /// The search covers only what the category's top-level node finds. An unknown category
        /// yields null rather than an exception.
        /// </summary>
        public ICategoryNode FindNode(NetFlowDataCategory category, object value)
        {
            ICategoryNode foundNode = null;
            CategoryNode topNode = GetTopLevelNode(category);
            if (null != topNode)
                foundNode = topNode.FindNode(value);

            return foundNode;
        }

        /// <summary>
        /// Unlike FindNode, an unknown category throws here. The text must be non-empty and the
        /// value non-null before the top-level node creates the child.
        /// </summary>
        public ICategoryNode AddNode(NetFlowDataCategory category, string text, object value)
        {
            if (string.IsNullOrEmpty(text))
                throw new ArgumentException("Invalid value for text. Cannot be null or emtpy", "text");

            if (value == null)
                throw new ArgumentNullException("value");

            CategoryNode topNode = GetTopLevelNode(category);
            if (null == topNode)
                throw new ArgumentException("Node for category not found");

            return topNode.AddNode(text, value);
        }

        /// <summary>
        /// Exposes the same dictionary lookup through the interface, with the same null result for
        /// an unknown category.
        /// </summary>
        ICategoryNode ICategoryPaneView.GetTopLevelNode(NetFlowDataCategory category)
        {
            return GetTopLevelNode(category);
        }

        #endregion

        /// <summary>
        /// Filled by Initialize and maps each category to its top-level node.
        /// </summary>
        private Dictionary<NetFlowDataCategory, CategoryNode> _categoryNodes;
        private IServiceRegistry _serviceRegistry;
    }
}
