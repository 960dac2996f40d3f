using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Tooltip for the exposed item name cell: the first reason the name cannot be set, or an empty
	/// string when it can be set or the node holds no DataMemberNodeView.
	/// </summary>
	public class ExposedItemNameToolTipProvider : IToolTipProvider
	{
		public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
		{
			if (node.Tag is DataMemberNodeView treeNodeView)
			{
				var info = new System.Collections.Generic.List<string>();
				if (!treeNodeView.Node.CanSetExposedItemName(info))
				{
					// FirstOrDefault yields null when the check fails without adding a reason.
					return info.FirstOrDefault();
				}
			}
			return string.Empty;
		}
	}
}
