/*
 * Adds the module settings document as a child of a module node in the project explorer, for any
 * module that is not a System module. GetItems is an iterator, so no node is created until
 * ModuleNodeCreator enumerates it through SelectMany.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
	[Service]
	internal class ModuleSettingsItemProvider : IModuleNodeItemProvider
	{
		private readonly IDynamicContextMenuProvider dynamicContextMenuProvider;
		private readonly IOptionProvider optionProvider;

		public ModuleSettingsItemProvider(IDynamicContextMenuProvider dynamicContextMenuProvider, IOptionProvider optionProvider)
		{
			this.dynamicContextMenuProvider = dynamicContextMenuProvider;
			this.optionProvider = optionProvider;
		}

		/// <summary>
		/// This ties with ModuleSecurityItemProvider, so their order comes from injection order.
		/// </summary>
		public double Weight => 10;

		public IEnumerable<IProjectExplorerNode> GetItems(IModule module, ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
		{
			if (info.ForProjectExplorer && CanEditModuleSettings(module))
			{
				yield return DocumentNode.NewSingleton(explorerOperations, this.dynamicContextMenuProvider, module.ModuleSettings, info);
			}
		}

		/// <summary>
		/// Only the module type is checked, so a System module gets no settings node in any tree.
		/// </summary>
		private bool CanEditModuleSettings(IModule module)
		{
			return module.Type != ModuleType.System;
		}
	}
}
