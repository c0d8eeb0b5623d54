// Stands in for Infragistics.Win.UltraWinTree (Infragistics UI suite): the tree, a WinForms TreeView
// whose nodes keep their own child lists (TreeNodesCollection). A node that is not Visible stays in
// its parent's list but is left out of the shown tree. LeftImages shows the node's first image.
// Selection is single: SelectedNodes holds the TreeView's selected node, and a change of selection
// calls OnAfterSelect(SelectEventArgs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Mirrors the tree API on a WinForms TreeView: each TreeNodesCollection keeps the full node
    /// list, and Show puts a visible node into the shown tree after the visible siblings ahead of
    /// it, so hidden nodes never take up a position there.
    /// </summary>
    public enum NodeDoubleClickAction { Default, None, ToggleExpansion, ToggleCheckbox }

    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

    public enum SortType { Default, None, Ascending, Descending }

    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }


    public enum UltraTreeAction { Enter }

    public class Override
    {
        public DefaultableBoolean AllowCopy { get; set; }
        public DefaultableBoolean AllowCut { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowPaste { get; set; }
        public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
        /// <summary>
        /// SelectionType is only stored and never read, so selection stays single here, unlike the
        /// library, whose Extended types let several nodes be selected at once.
        /// </summary>
        public SelectType SelectionType { get; set; }
        public SortType Sort { get; set; }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections)
        {
            NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; }
    }

    public class SelectedNodesCollection : IEnumerable
    {
        private readonly UltraTree _tree;

        internal SelectedNodesCollection(UltraTree tree)
        {
            _tree = tree;
        }

        private UltraTreeNode Node => _tree.SelectedNode as UltraTreeNode;

        public int Count => Node == null ? 0 : 1;

        public UltraTreeNode this[int index] => index == 0 && Node != null ? Node : throw new ArgumentOutOfRangeException(nameof(index));

        public void Clear()
        {
            _tree.SelectedNode = null;
        }

        public IEnumerator GetEnumerator() => (Node == null ? new UltraTreeNode[0] : new[] { Node }).GetEnumerator();
    }

    /// <summary>The images shown left of a node's text; the first one is shown.</summary>
    public class NodeImagesCollection
    {
        private readonly UltraTreeNode _node;
        private readonly List<Image> _images = new List<Image>();

        internal NodeImagesCollection(UltraTreeNode node)
        {
            _node = node;
        }

        public int Count => _images.Count;

        public void Add(Image image)
        {
            _images.Add(image);
            _node.ShowImage();
        }

        internal Image First => _images.Count > 0 ? _images[0] : null;
    }

    /// <summary>The children of a node or the roots of a tree, hidden ones included.</summary>
    public class TreeNodesCollection : IEnumerable
    {
        private readonly List<UltraTreeNode> _nodes = new List<UltraTreeNode>();
        private readonly UltraTreeNode _parent;
        private readonly UltraTree _tree;

        internal TreeNodesCollection(UltraTreeNode parent)
        {
            _parent = parent;
        }

        internal TreeNodesCollection(UltraTree tree)
        {
            _tree = tree;
        }

        public int Count => _nodes.Count;

        public UltraTreeNode this[int index] => _nodes[index];

        public UltraTreeNode Add(UltraTreeNode node)
        {
            Insert(_nodes.Count, node);
            return node;
        }

        public void Remove(UltraTreeNode node)
        {
            if (_nodes.Remove(node))
            {
                node.Owner = null;
                node.Remove();
            }
        }

        public void Clear()
        {
            foreach (UltraTreeNode node in _nodes.ToArray())
            {
                Remove(node);
            }
        }

        public bool Contains(UltraTreeNode node) => _nodes.Contains(node);

        public IEnumerator GetEnumerator() => _nodes.ToArray().GetEnumerator();

        internal UltraTree Tree => _tree ?? _parent?.Tree;

        internal UltraTreeNode ParentNode => _parent;

        internal void Insert(int index, UltraTreeNode node)
        {
            node.Owner?.Remove(node);
            _nodes.Insert(index, node);
            node.Owner = this;
            Show(node);
        }

        /// <summary>Puts the node in the shown tree at the place of its visible siblings, or takes it out.</summary>
        internal void Show(UltraTreeNode node)
        {
            TreeNodeCollection view = _tree != null ? ((TreeView)_tree).Nodes : ((TreeNode)_parent).Nodes;
            if (node.TreeView != null || node.Parent != null)
            {
                node.Remove();
            }
            if (!node.Visible)
            {
                return;
            }
            int position = _nodes.TakeWhile(n => n != node).Count(n => n.Visible);
            view.Insert(position, node);
            node.ShowImage();
        }
    }

    public class UltraTreeNode : TreeNode
    {
        private bool _visible = true;

        public UltraTreeNode()
        {
            Nodes = new TreeNodesCollection(this);
            LeftImages = new NodeImagesCollection(this);
        }

        /// <summary>The node's children, hidden ones included.</summary>
        public new TreeNodesCollection Nodes { get; }

        public NodeImagesCollection LeftImages { get; }

        public bool HasNodes => Nodes.Count > 0;

        /// <summary>The depth: 0 for a root node.</summary>
        public new int Level
        {
            get
            {
                int level = 0;
                for (UltraTreeNode parent = ParentNode; parent != null; parent = parent.ParentNode)
                {
                    level++;
                }
                return level;
            }
        }

        internal UltraTreeNode ParentNode => Owner?.ParentNode;

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                Owner?.Show(this);
            }
        }

        public bool Selected
        {
            get => TreeView != null && TreeView.SelectedNode == this;
            set
            {
                if (TreeView == null)
                    return;
                if (value)
                    TreeView.SelectedNode = this;
                else if (TreeView.SelectedNode == this)
                    TreeView.SelectedNode = null;
            }
        }

        /// <summary>Moves the node to the end of a collection, its own one too.</summary>
        public void Reposition(TreeNodesCollection nodes)
        {
            Owner?.Remove(this);
            nodes.Insert(nodes.Count, this);
        }

        internal TreeNodesCollection Owner { get; set; }

        internal UltraTree Tree => Owner?.Tree;


        internal void ShowImage()
        {
            UltraTree tree = TreeView as UltraTree;
            if (tree != null)
            {
                ImageIndex = SelectedImageIndex = tree.ImageIndexOf(LeftImages.First);
            }
            foreach (UltraTreeNode child in Nodes)
            {
                child.ShowImage();
            }
        }
    }

    public class UltraTree : TreeView, System.ComponentModel.ISupportInitialize
    {
        private readonly Dictionary<Image, int> _imageIndexes = new Dictionary<Image, int>();
        private Override _override = new Override();

        public UltraTree()
        {
            Nodes = new TreeNodesCollection(this);
            SelectedNodes = new SelectedNodesCollection(this);
        }

        /// <summary>The root nodes, hidden ones included.</summary>
        public new TreeNodesCollection Nodes { get; }

        public SelectedNodesCollection SelectedNodes { get; }

        public UltraTreeNode ActiveNode
        {
            get => SelectedNode as UltraTreeNode;
            set => SelectedNode = value;
        }

        public new UIElementBorderStyle BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid;
            set => base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public Color NodeConnectorColor
        {
            get => LineColor;
            set => LineColor = value;
        }

        public Override Override
        {
            get => _override;
            set
            {
                _override = value ?? new Override();
                // Only Ascending turns sorting on; Descending leaves the nodes unsorted in this
                // stub, unlike the library, which sorts them in descending order.
                Sorted = _override.Sort == SortType.Ascending;
            }
        }

        public ScrollBounds ScrollBounds { get; set; }

        public UltraTreeNode GetNodeFromPoint(int x, int y) => GetNodeAt(x, y) as UltraTreeNode;

        /// <summary>Enter acts on the selected node as a new selection of it (OnAfterSelect).</summary>
        public bool PerformAction(UltraTreeAction action, bool shift, bool control)
        {
            TreeNode node = SelectedNode;
            if (action != UltraTreeAction.Enter || node == null)
                return false;
            OnAfterSelect(new TreeViewEventArgs(node, TreeViewAction.ByKeyboard));
            return true;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            OnAfterSelect(new SelectEventArgs(SelectedNodes));
        }

        /// <summary>Called after the selection changed.</summary>
        protected virtual void OnAfterSelect(SelectEventArgs e)
        {
        }

        /// <summary>The index of the image in the tree's image list, 0 (a blank) for none.</summary>
        internal int ImageIndexOf(Image image)
        {
            if (ImageList == null)
            {
                ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
                ImageList.Images.Add(new Bitmap(16, 16));
                foreach (TreeNode node in base.Nodes)
                {
                    node.ImageIndex = node.SelectedImageIndex = 0;
                }
            }
            if (image == null)
            {
                return 0;
            }
            if (!_imageIndexes.TryGetValue(image, out int index))
            {
                index = ImageList.Images.Count;
                ImageList.Images.Add(image);
                _imageIndexes.Add(image, index);
            }
            return index;
        }

        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }
    }
}
