/*
 * Supplies the tooltip for a data member tree node: the error message of a failed CanSetIsNillable
 * check, or an empty string when the check passes, is null, or the tag is another type.
 */
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
    public class NillableMemberToolTipProvider : IToolTipProvider
    {
        public string GetToolTip(TreeNodeAdv node, NodeControl nodeControl)
        {
            DataMemberNodeView dataMemberNodeView = node.Tag as DataMemberNodeView;
            if (dataMemberNodeView != null && dataMemberNodeView.Node.CanSetIsNillable is { Failed: true } canSet)
            {
                return canSet.ErrorMessage;
            }

            return string.Empty;
        }
    }
}
