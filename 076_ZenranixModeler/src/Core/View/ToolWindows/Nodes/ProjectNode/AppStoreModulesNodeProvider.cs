/*
 * Supplies the project explorer with one grouping node for app-store modules. GetItems takes the
 * project's ordered modules, keeps only source or protected ones that came from the app store,
 * wraps each one through the injected node creator, and yields a single AppStoreModulesNode that
 * holds them.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Projects.ProjectExplorers.ProjectNode;
using Zenranix.Modeler.Utility;
using System.Linq;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ProjectNode
{
	[Service]
	internal class AppStoreModulesNodeProvider : IProjectNodeItemProvider
	{
		private readonly IModuleNodeCreator moduleNodeCreator;

		public AppStoreModulesNodeProvider(IModuleNodeCreator moduleNodeCreator)
		{
			this.moduleNodeCreator = moduleNodeCreator;
		}

		public double Weight
		{
			get { return 20; }
		}

		public IEnumerable<IProjectExplorerNode> GetItems(ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
		{
			// If no module passes the filters, the grouping node is still yielded, just with no
			// children.
			var children = new List<IProjectExplorerNode>(
				info.Project.GetOrderedModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.FromAppStore).Select(m => moduleNodeCreator.Create(m, info, explorerOperations)));

			yield return new AppStoreModulesNode(explorerOperations, info, children);
		}
	}
}
