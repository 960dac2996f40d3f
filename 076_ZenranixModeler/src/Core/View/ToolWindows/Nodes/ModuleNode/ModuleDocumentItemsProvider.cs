/*
 * Service that supplies a module's top-level explorer nodes. It reuses the folder child-node
 * builder, so a module root lists subfolders and documents the same way a folder does.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
	[Service]
	internal class ModuleDocumentItemsProvider : IModuleNodeItemProvider {
        private readonly IDynamicContextMenuProvider dynamicContextMenuProvider;

		/// <summary>
		/// The weight is a fixed 100; the code that reads it decides how it ranks against other
		/// providers.
		/// </summary>
		public double Weight => 100.0;

		public ModuleDocumentItemsProvider(IDynamicContextMenuProvider dynamicContextMenuProvider) {
			this.dynamicContextMenuProvider = dynamicContextMenuProvider;
		}

		public IEnumerable<IProjectExplorerNode> GetItems(IModule module, ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
		{
			// The injected menu provider is passed down to every folder node built in the tree.
			return module.GetChildNodes(explorerOperations, dynamicContextMenuProvider, info);
		}
	}
}
