/*
 * Limits multi-selection in the project explorer to draggable named-document nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Utility.Trees.Selection;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public class ProjectExplorerMultiSelectStrategy : SameParentSelectionStrategy
    {
        public ProjectExplorerMultiSelectStrategy(Tree tree)
            : base(tree)
        {
        }

        protected override bool CanMultiSelect(IEnumerable<Node> selectedNodes, Node currentNode)
        {
            if (currentNode == null)
            {
                return false;
            }
            
            // Every already-selected node and the new one must be draggable named documents; a
            // null current node is refused.
            return selectedNodes.All(CanSelectNode) && CanSelectNode(currentNode);
        }

        private static bool CanSelectNode(Node currentNode)
        {
            return currentNode is NamedDocumentNode namedDocumentNode && namedDocumentNode.IsDraggable;
        }
    }
}
