/*
 * Rolls the statuses of child nodes up into one InheritedStatus for the parent. A conflict
 * outranks a change, and a change outranks normal. Each child's own inherited status is counted
 * too, so a conflict deep in the tree reaches every ancestor.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Status;

public static class ProjectExplorerNodeExtensions
{
    public static InheritedStatus GetInheritedStatus(this IProjectExplorerNode node)
    {
        // ToArray makes the children an ICollection, so the overload below is called.
        return node.GetChildren()
            .OfType<IProjectExplorerNode>()
            .ToArray()
            .GetInheritedStatus();
    }

    public static InheritedStatus GetInheritedStatus(this ICollection<IProjectExplorerNode> children)
    {
        if (children.Any(c => c.Status >= ProjectStatusKind.TreeConflicted || c.InheritedStatus >= InheritedStatus.Conflict))
        {
            return InheritedStatus.Conflict;
        }

        // Any status above Normal counts as a change. An empty child list yields Normal.
        if (children.Any(c => c.Status > ProjectStatusKind.Normal || c.InheritedStatus > InheritedStatus.Normal))
        {
            return InheritedStatus.Change;
        }

        return InheritedStatus.Normal;
    }
}
