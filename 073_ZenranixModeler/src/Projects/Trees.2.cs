/*
 * Builds lists of tree nodes for pickers, either entities or named documents, grouped by module.
 * Every public entry point ends in the GetModuleNodes overload that takes a per-module node
 * factory. That overload puts Marketplace modules under one shared folder node and lists the other
 * modules after it. A factory that returns null leaves its module out of the result. Entity trees
 * are flat lists under each module. Document trees repeat the module's folder structure
 * recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Microflows;
using Zenranix.Modeler.Core.Pages;
using Zenranix.Modeler.Core.Pages.Snippets;
using Zenranix.Modeler.Core.Translation;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.Texts.Resources;
using Zenranix.Modeler.Storage.Microflows;
using Zenranix.Modeler.Projects.ProjectDocumentTypes;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Core.Layouts;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.PluginInterfaces.Search;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Connector;
using Zenranix.Modeler.Core.Security;

namespace Zenranix.Modeler.Projects
{
    /// <summary>
    /// Static class with different kind of tree node lists
    /// </summary>
    public static class Trees
    {
        public static List<Node> Entities(IHasContext context, bool draggable, bool paths)
        {
            // Passes a predicate that accepts every entity, so any module with at least one entity
            // appears.
            return Entities(context, draggable, paths, e => true);
        }

        public static List<Node> Entities(IHasContext context, bool draggable, bool paths, Func<IEntity, bool> predicate)
        {
            var iconManager = ServiceLocator.Resolve<IIconManager>();
            // Entities are taken from every module category, including system and Marketplace
            // modules.
            return GetModuleNodes(context.GetProject(), ModuleCategory.SystemAndAppStoreAndUser, module =>
            {
                var toreturn = new Node(module, module.Name, iconManager.GetLegacyIcon(module), false, true, null, false, iconManager.GetIcon(module));
                var entities = module.DomainModel.Entities.Where(predicate).ToList();
                // A null module node is dropped by SelectNotNull in GetModuleNodes, so a module
                // with no matching entities is left out.
                if (!entities.Any())
                    return null; // Don't include empty modules
                toreturn.AddRange(entities.Select(e => Trees.EntityNode(e, draggable, paths)));
                return toreturn;
            });
        }

        public static Node EntityNode(IEntity entity, bool draggable, bool paths)
        {
            var iconManager = ServiceLocator.Resolve<IIconManager>();
            // With paths set, the node's tag is a RootEntityPath wrapping the entity instead of
            // the entity itself.
            return new Node(paths ? new RootEntityPath(entity) : entity as object, entity.Name, iconManager.GetLegacyIcon(entity), draggable, true, null, false, iconManager.GetIcon(entity));
        }

        public static List<Node> GetDocumentNodes<TDocument>(IHasContext context, bool draggable, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser)
        {
            // Turns the type parameter into a predicate, so only documents of that type are kept.
            return GetDocumentNodes(context, draggable, d => d is TDocument, moduleCategory);
        }

        public static List<Node> GetDocumentNodes(IHasContext context, bool draggable, Func<INamedDocument, bool> predicate, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser)
        {
            var moduleNodes = GetModuleNodes(context.GetProject(), draggable, predicate, moduleCategory);
            return moduleNodes.ToList();
        }

        public static List<Node> GetModuleNodes(IProject project, bool draggable, Func<INamedDocument, bool> predicate, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser)
        {
            // Unlike the entity tree, this factory never returns null, so every module in the
            // category gets a node, even one with no matching documents.
            return GetModuleNodes(project, moduleCategory, module => GetFolderBaseNode(module, draggable, predicate));
        }

        public static List<Node> GetModuleNodes(IProject project, ModuleCategory category, Func<IModule, Node> createModuleNode)
        {
            List<Node> moduleNodes = new List<Node>();
            var modules = project.GetModules(category);
            // Marketplace modules in one folder ...
            List<IModule> fromModulesStoreFolder = modules.Where(m => m.FromAppStore).OrderBy(m => m.Name).ToList();
            // Other modules come in two groups: system modules first, because false sorts before
            // true, then each group by SortIndex.
            var otherModules = modules.Except(fromModulesStoreFolder).OrderBy(m => !m.IsSystemModule).ThenBy(m => m.SortIndex).ToList();

            // The folder's tag is a new plain object, so it has no model element behind it and is
            // never draggable.
            var storeFolder = new Node(new object(), "Marketplace modules", Icons.ModuleImported, false, true, iconEto: EtoIcons.ModuleImported);
            storeFolder.AddRange(fromModulesStoreFolder.SelectNotNull(createModuleNode));
            // The Marketplace folder is added only when at least one Marketplace module produced a
            // node. It always comes before the other modules.
            if (storeFolder.HasChildren(false))
                moduleNodes.Add(storeFolder);
            // ... and any other modules
            moduleNodes.AddRange(otherModules.SelectNotNull(createModuleNode));

            return moduleNodes;
        }

        /// <summary>
        /// Recurses into subfolders, which are sorted by name and added before the documents.
        /// Folder nodes are never draggable, and subfolders are kept even when no document in them
        /// matches.
        /// </summary>
        private static Node GetFolderBaseNode(IFolder folder, bool draggable, Func<INamedDocument, bool> predicate)
        {
            var iconManager = ServiceLocator.Resolve<IIconManager>();
            Node item = new Node(folder, folder.Name, iconManager.GetLegacyIcon(folder), false, false, null, false, iconManager.GetIcon(folder));
            // FOLDERS
            var nodes = folder.Folders.OrderBy(f => f.Name).Select(subfolder => GetFolderBaseNode(subfolder, draggable, predicate));
            item.AddRange(nodes);
            // DOCUMENTS
            var docs = folder.GetDocuments(false, false).Where(predicate)
                .OrderBy(d => d.Name)
                .Select(d => new Node(d, d.Name, iconManager.GetLegacyIcon(d), draggable, true, null, false, iconManager.GetIcon(d)));
            item.AddRange(docs);

            return item;
        }

    }
}
