/*
 * Builds a read-only list of explorer nodes for the requested tree type.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public interface IProjectTreeProvider
    {
        IReadOnlyList<IProjectExplorerNode> CreateProjectTree(ProjectTreeType type, IExplorerOperations explorerOperations);
    }
}
