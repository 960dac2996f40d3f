/*
 * Supplies tree-node tooltips that explain why a CheckedNodeView's check state cannot be switched.
 */
namespace Zenranix.Modeler.Integration.View
{
	using System.Collections.Generic;
	using System.Linq;
	using Aga.Controls.Tree;
	using Aga.Controls.Tree.NodeControls;
	using Zenranix.Modeler.Texts;

	public class CheckToolTipProvider<T, V> : IToolTipProvider where T : CheckedNode<T> where V : NodeView<T, V>, new()
	{
		public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
		{
			var nodeView = node.Tag as CheckedNodeView<T, V>;
			List<string> reasons = new List<string>();
			if (nodeView != null && !nodeView.Node.CanSwitchCheckState(reasons))
			{
				// Only the first collected reason is shown; it is null if the check added none.
				return reasons.FirstOrDefault();
			}

			return string.Empty;
		}
	}
}
