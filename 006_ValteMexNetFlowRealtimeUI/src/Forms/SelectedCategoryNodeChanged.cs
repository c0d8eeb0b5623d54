/*
 * Event arguments carrying the CategoryNode whose selection changed, fixed at construction.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
	internal class SelectedCategoryNodeChanged : EventArgs
	{
		private readonly CategoryNode _node;

		public CategoryNode Node
		{
			get { return _node; }
		}

		internal SelectedCategoryNodeChanged(CategoryNode node)
		{
			_node = node;
		}
	}
}
