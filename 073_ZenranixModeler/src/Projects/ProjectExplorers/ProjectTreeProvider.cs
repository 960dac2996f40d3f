/*
 * Builds the top level of a project tree. It creates one ProjectExplorerTreeInfo for the current
 * project and gives it to every registered node provider, in ascending Weight order, joining their
 * nodes into one list. Each call takes a fresh info, and so a fresh status snapshot, which all
 * nodes of that tree share.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Utility;

[Service]
public class ProjectTreeProvider : IProjectTreeProvider
{
    private readonly IStatusCacheManager statusCacheManager;
    private readonly IProjectManager projectManager;
    private readonly IOnlineServicesManager onlineServicesManager;
    private readonly IProjectTreeNodeProvider[] nodeProviders;

    public ProjectTreeProvider(IEnumerable<IProjectTreeNodeProvider> nodeProviders, IStatusCacheManager statusCacheManager, IProjectManager projectManager,
        IOnlineServicesManager onlineServicesManager)
    {
        this.statusCacheManager = statusCacheManager;
        this.projectManager = projectManager;
        this.onlineServicesManager = onlineServicesManager;
        // Sorting once here fixes the top-level order. For example, the add-ons provider (weight
        // 10) comes before the module provider (weight 40).
        this.nodeProviders = nodeProviders.OrderBy(p => p.Weight).ToArray();
    }

    public IReadOnlyList<IProjectExplorerNode> CreateProjectTree(ProjectTreeType type, IExplorerOperations explorerOperations)
    {
        ProjectExplorerTreeInfo info = new ProjectExplorerTreeInfo(this.statusCacheManager, this.projectManager.Project, type, this.onlineServicesManager.IsSprintrProject(this.projectManager.Project));

        // ToArray runs every provider's lazy iterator now, while this info is current, rather than
        // whenever the caller enumerates.
        return this.nodeProviders.SelectMany(p => p.GetNodes(info, explorerOperations)).ToArray();
    }
}
