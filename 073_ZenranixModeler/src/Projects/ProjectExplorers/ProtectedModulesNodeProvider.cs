/*
 * Groups add-on modules under a single "Add-ons" node. The group appears only in the project
 * explorer tree and only when at least one add-on module exists. Its weight of 10 puts it ahead of
 * the ordinary module nodes.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Utility;

[Service]
public class ProtectedModulesNodeProvider : IProjectTreeNodeProvider
{
    private readonly IModuleNodeCreator moduleNodeCreator;

    public ProtectedModulesNodeProvider(IModuleNodeCreator moduleNodeCreator)
    {
        this.moduleNodeCreator = moduleNodeCreator;
    }

    public double Weight => 10;

    public IEnumerable<IProjectExplorerNode> GetNodes(ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
    {
        if (!info.ForProjectExplorer) yield break;
        
        // Unlike the ordinary module listing, this query includes app-store modules. ToList builds
        // the children once, so the emptiness check and the group node use the same list.
        var children = info.Project
                           .GetOrderedModules(ModuleTypeFilter.Protected, AppStoreModuleFilter.Both)
                           .Where(m => m.IsAddOnModule)
                           .Select(m => this.moduleNodeCreator.Create(m, info, explorerOperations))
                           .ToList();

        if (children.Any())
        {
            yield return new ProtectedModulesNode(explorerOperations, info, children);
        }
    }
}
