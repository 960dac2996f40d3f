/*
 * Yields project-level explorer nodes from tree info and explorer operations. Each provider also
 * exposes a numeric Weight next to its items.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers.ProjectNode
{
    [RegisterAll]
    public interface IProjectNodeItemProvider
    {
        double Weight { get; }

        IEnumerable<IProjectExplorerNode> GetItems(ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations);
    }
}
