/*
 * Tree node that carries a data category and an arbitrary value. Children added through AddNode
 * inherit the parent's category. Lookups walk the subtree depth-first, visiting each child and
 * then its descendants before the next sibling, and match by value equality or by a predicate. The
 * explicit interface members forward to the public methods so the node can be used through
 * ICategoryNode.
 */
using System;
using Infragistics.Win.UltraWinTree;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    class CategoryNode : UltraTreeNode, ICategoryNode
    {
        private NetFlowDataCategory _category;
        object _value;

        public CategoryNode(NetFlowDataCategory category)
        {
            _category = category;
        }

        /// <summary>
        /// A direct cast: a value of another type throws InvalidCastException, and a null value
        /// returns null for reference types but throws for value types.
        /// </summary>
        public T GetValue<T>()
        {
            return (T)_value;
        }

        /// <summary>
        /// The child always gets this node's category; the same value can be added twice, since
        /// nothing checks for an existing child.
        /// </summary>
        public virtual CategoryNode AddNode(string text, object value)
        {
            var node = new CategoryNode(_category);
            node.Text = text;
            node.Value = value;
            Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// static object.Equals handles nulls and uses the value's own Equals, so a boxed byte 6
        /// matches another boxed byte 6 but not a boxed int 6. Every child must be a CategoryNode,
        /// or the foreach cast throws.
        /// </summary>
        public CategoryNode FindNode(object value)
        {
            foreach (CategoryNode node in Nodes)
            {
                if (Equals(node.Value, value))
                    return node;

                CategoryNode match = node.FindNode(value);
                if (match != null)
                    return match;
            }
            return null;
        }

        public CategoryNode FindNodeByValue(Predicate<object> match)
        {
            foreach (CategoryNode node in Nodes)
            {
                if (match(node.Value))
                    return node;

                CategoryNode found = node.FindNodeByValue(match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Level 0 means the node has no parent node in the tree.
        /// </summary>
        public bool IsRootNode
        {
            get { return Level == 0; }
        }

        public NetFlowDataCategory Category
        {
            get { return _category; }
        }

        public object Value
        {
            get
            {
                return _value; 
            }

            set
            {
                if (_value != value)
                    _value = value;
            }
        }

        #region ICategoryNode Members
        ICategoryNode ICategoryNode.FindNode(object value)
        {
            return FindNode(value);
        }

        ICategoryNode ICategoryNode.AddNode(string text, object value)
        {
            return AddNode(text, value);
        }
        #endregion
    }
}
