/*
 * Yields explorer nodes for a given module, built from tree info and explorer operations. Each
 * provider also exposes a numeric Weight next to its items.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode
{
    [RegisterAll]
    public interface IModuleNodeItemProvider
    {
        double Weight { get; }

        IEnumerable<IProjectExplorerNode> GetItems(IModule module, ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations);
    }
}
