/*
 * Builds a ModuleNode by gathering child nodes from every registered IModuleNodeItemProvider. The
 * constructor sorts the providers by Weight once, and Create concatenates their items in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
    [Service]
    internal class ModuleNodeCreator : IModuleNodeCreator
    {
        private readonly IModuleNodeItemProvider[] itemProviders;

        public ModuleNodeCreator(IEnumerable<IModuleNodeItemProvider> itemProviders)
        {
            // OrderBy is a stable sort, so providers with equal Weight keep their injected order.
            // Both providers here use 10.
            this.itemProviders = itemProviders.OrderBy(p => p.Weight).ToArray();
        }

        public IProjectExplorerNode Create(IModule module, ProjectExplorerTreeInfo info, IExplorerOperations explorerOperations)
        {
            var items = this.itemProviders.SelectMany(p => p.GetItems(module, info, explorerOperations)).ToList();
            // Dragging is enabled only in the project explorer, for Source modules that did not
            // come from the app store.
            var modulesAreDraggable = info.ForProjectExplorer && module.Type == ModuleType.Source && !module.FromAppStore;
            return new ModuleNode(explorerOperations, module, modulesAreDraggable, items, info);
        }
    }
}
