/*
 * Supplies the tooltip for an element tree node: the first reason its nillable setting can't be
 * changed, or an empty string otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
    public class NillableElementToolTipProvider : IToolTipProvider
    {
        public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
        {
            ElementNodeView elementNodeView = node.Tag as ElementNodeView;
            var errorReasons = new List<string>();
            if (elementNodeView != null && !elementNodeView.Node.CanSetNillable(errorReasons))
            {
                // If CanSetNillable fails without adding a reason, this returns null rather than
                // an empty string.
                return errorReasons.FirstOrDefault();
            }

            return string.Empty;
        }
    }
}
