/*
 * Adapts an ElementTree to the TreeViewAdv model. Top-level children are wrapped in new
 * ElementNodeView objects whenever the root is queried, and deeper levels come from the node views
 * themselves. Expand and collapse events from the control are written back into each view's
 * ElementNode. Bulk expand, collapse and check operations are forwarded to the tree.
 */
using System.Collections;
using System.Collections.Generic;

using Aga.Controls.Tree;

namespace Zenranix.Modeler.Integration.View
{
	public class ElementTreeView : TreeModelBase
	{
		private readonly ElementTree elementTree;
		private readonly TreeViewAdv treeViewAdv;

		public ElementTreeView(ElementTree elementTree, TreeViewAdv treeViewAdv)
		{
			this.elementTree = elementTree;
			this.treeViewAdv = treeViewAdv;
			// These handlers keep each ElementNode's expanded flag in step with what the user does
			// in the control.
			this.treeViewAdv.Expanding += treeViewAdv_Expanding;
			this.treeViewAdv.Collapsing += treeViewAdv_Collapsing;
		}

		private void treeViewAdv_Collapsing(object sender, TreeViewAdvEventArgs e)
		{
			// Nodes whose Tag is not an ElementNodeView are ignored.
			var nodeView = e.Node.Tag as ElementNodeView;
			if (nodeView == null)
				return;

			nodeView.ElementNode.SetIsExpanded(false);
		}

		private void treeViewAdv_Expanding(object sender, TreeViewAdvEventArgs e)
		{
			var nodeView = e.Node.Tag as ElementNodeView;
			if (nodeView == null)
				return;

			nodeView.ElementNode.SetIsExpanded(true);
		}

		public void SetIsExpanded(ElementNodeView elementNodeView, bool value)
		{
			// Locates the control node by its Tag, so the same ElementNodeView instance that was
			// handed to the control must be passed here.
			var tree = treeViewAdv.FindNodeByTag(elementNodeView);
			treeViewAdv.SetIsExpanded(tree, value, true);
		}

		public override IEnumerable GetChildren(TreePath treePath)
		{
			// An empty path is the root; any other path must end in an ElementNodeView, or the
			// cast throws.
			if (!treePath.IsEmpty())
				return ((ElementNodeView) treePath.LastNode).Children;

			// A fresh wrapper list is built on every root query, so root-level views are not
			// reused between calls.
			var nodes = new List<ElementNodeView>();
			foreach (var child in elementTree.Children)
			{
				var node = new ElementNodeView(this, child);
				nodes.Add(node);
			}
			return nodes;
		}

		public override bool IsLeaf(TreePath treePath)
		{
			// Casts without an empty-path check, so this assumes it is never asked about the root.
			return ((ElementNodeView) treePath.LastNode).IsLeaf();
		}

		public void ExpandAll(bool compareElements)
		{
			elementTree.ExpandRecursively(compareElements);
		}

		public void CollapseAll()
		{
			elementTree.CollapseAll();
		}

		public void CheckAllExpanded()
		{
			elementTree.CheckAllExpanded();
		}

		public void UncheckAll()
		{
			elementTree.CheckAll(false);
		}
	}
}
