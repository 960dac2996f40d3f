/*
 * Supplies one node per module, with weight 40 so these nodes come after the add-ons group. The
 * new-document dialog shows only source modules. The other trees also show protected modules, but
 * only those of solution type. App-store modules are left out in every case.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Utility;

[Service]
public class ProjectTreeModuleNodeProvider : IProjectTreeNodeProvider
{
    private readonly IModuleNodeCreator moduleNodeCreator;

    public ProjectTreeModuleNodeProvider(IModuleNodeCreator moduleNodeCreator)
    {
        this.moduleNodeCreator = moduleNodeCreator;
    }

    public double Weight => 40;

    public IEnumerable<IProjectExplorerNode> GetNodes(ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
    {
        var moduleTypeFilter = (info.ForNewDocumentDialog) ? ModuleTypeFilter.Source : ModuleTypeFilter.Source | ModuleTypeFilter.Protected;

        // Source modules pass the Where filter untouched. Protected modules survive only when
        // their ProtectedModuleType is Solution.
        return info.Project.GetOrderedModules(moduleTypeFilter, AppStoreModuleFilter.NotFromAppStore)
                           .Where(m => m.Type != ModuleType.Protected || m.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution)
                           .Select(module => this.moduleNodeCreator.Create(module, info, explorerOperations));
    }
}
