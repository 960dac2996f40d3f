/*
 * Turns one module, with tree info and explorer operations, into a single explorer node.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode
{
    public interface IModuleNodeCreator
    {
        IProjectExplorerNode Create(IModule module, ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations);
    }
}
