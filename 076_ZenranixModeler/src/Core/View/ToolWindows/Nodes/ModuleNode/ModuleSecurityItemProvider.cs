/*
 * Adds the module's security document as a child of a module node. It does so only in the project
 * explorer and only when the project's security level is not CheckNothing; otherwise it yields
 * nothing.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
	[Service]
	internal class ModuleSecurityItemProvider : IModuleNodeItemProvider
	{
		private readonly IDynamicContextMenuProvider dynamicContextMenuProvider;

		public ModuleSecurityItemProvider(IDynamicContextMenuProvider dynamicContextMenuProvider)
		{
			this.dynamicContextMenuProvider = dynamicContextMenuProvider;
		}

		/// <summary>
		/// This ties with ModuleSettingsItemProvider, so their order comes from injection order.
		/// </summary>
		public double Weight => 10;

		public IEnumerable<IProjectExplorerNode> GetItems(IModule module, ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
		{
			if (info.ForProjectExplorer
				&& module.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing)
			{
				yield return DocumentNode.NewSingleton(explorerOperations, dynamicContextMenuProvider, module.ModuleSecurity, info);
			}
		}
	}
}
