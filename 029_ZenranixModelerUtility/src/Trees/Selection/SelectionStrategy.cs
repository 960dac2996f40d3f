/*
 * Base for tree selection rules: a per-node multi-select check plus a mode.
 */
using Aga.Controls.Tree;

namespace Zenranix.Modeler.Utility.Trees.Selection {
	public abstract class SelectionStrategy : ISelectionStrategy {
		public abstract bool CanMultiSelect(TreeViewAdv tree, TreeNodeAdv currentNode);

		internal abstract TreeSelectionMode SelectionMode { get; }
	}
}
