/*
 * Supplies a tree-node tooltip: the error message when a DataMemberNodeView node fails its
 * CanSetExposedName check, and an empty string for any other node.
 */
using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
	public class ExposedNameToolTipProvider : IToolTipProvider
	{
		public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
		{
			if (node.Tag is DataMemberNodeView treeNodeView)
			{
				var canSet = treeNodeView.Node.CanSetExposedName;
				if (canSet.Failed)
				{
					return canSet.ErrorMessage;
				}
			}
			return string.Empty;
		}
	}
}
