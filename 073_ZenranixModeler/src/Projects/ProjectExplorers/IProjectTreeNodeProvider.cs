/*
 * Provides explorer nodes built from tree info and explorer operations. Each provider also exposes
 * a numeric Weight.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    [RegisterAll]
    public interface IProjectTreeNodeProvider
    {
        double Weight { get; }

        IEnumerable<IProjectExplorerNode> GetNodes(ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations);
    }
}
