/*
 * Selection rule that never permits multi-selection and reports single-selection mode.
 */
using Aga.Controls.Tree;

namespace Zenranix.Modeler.Utility.Trees.Selection {
	public class SingleSelectionStrategy : SelectionStrategy {
		public override bool CanMultiSelect(TreeViewAdv tree, TreeNodeAdv currentNode) {
			return false;
		}

		internal override TreeSelectionMode SelectionMode => TreeSelectionMode.Single;
	}
}
