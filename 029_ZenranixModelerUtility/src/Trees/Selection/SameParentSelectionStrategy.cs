/*
 * Permits multi-selection only for nodes sharing the selection start's parent, then applies the
 * subclass rule.
 */
using Aga.Controls.Tree;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Trees.Selection {
	public abstract class SameParentSelectionStrategy : SelectionStrategy {
		private readonly Tree tree;

		protected SameParentSelectionStrategy(Tree tree) {
			this.tree = tree;
		}

		public override bool CanMultiSelect(TreeViewAdv agaTree, TreeNodeAdv currentNode) {
			// Without a selection start only the subclass rule applies; a non-Node Tag passes
			// null.
			return (agaTree.SelectionStart == null || currentNode.Parent == agaTree.SelectionStart.Parent) && CanMultiSelect(tree.SelectedNodes, currentNode.Tag as Node);
		}

		protected abstract bool CanMultiSelect(IEnumerable<Node> selectedNodes, Node currentNode);

		internal override TreeSelectionMode SelectionMode => TreeSelectionMode.MultiSameParent;
	}
}
