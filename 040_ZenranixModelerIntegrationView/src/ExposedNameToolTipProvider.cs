using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Tooltip for the exposed name cell: the first reason the name cannot be set, or an empty
	/// string otherwise.
	/// </summary>
	public class ExposedNameToolTipProvider : IToolTipProvider
	{
		public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
		{
			if (node.Tag is DataMemberNodeView treeNodeView)
			{
				var info = new System.Collections.Generic.List<string>();
				if (!treeNodeView.Node.CanSetExposedName(info))
				{
					return info.FirstOrDefault();
				}
			}
			return string.Empty;
		}
	}
}
