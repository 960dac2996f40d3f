/*
 * Builds tree tooltips from the ElementNodeView in each node's Tag, returning its error message
 * first, then its warning, else a fixed supported text.
 */
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{

	public class SupportToolTipProvider : IToolTipProvider
	{
		public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
		{
			ElementNodeView elementNodeView = node.Tag as ElementNodeView;

			// Nodes whose Tag is null or another type get an empty tooltip.
			if (elementNodeView == null)
			{
				return string.Empty;
			}

			// System error (highest priority)
			if (!string.IsNullOrEmpty(elementNodeView.Node.ErrorMessage))
			{
				return elementNodeView.Node.ErrorMessage;
			}

			if (!string.IsNullOrEmpty(elementNodeView.Node.WarningMessage))
			{
				return elementNodeView.Node.WarningMessage;
			}
			
			// Reached only when both messages are null or empty.
			return "This element is supported.";
		}
	}
}
