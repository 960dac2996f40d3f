/*
 * Builds lists of tree nodes from the modules of a project, each module node holding either its
 * entities or its folders and the documents a predicate accepts. GetModuleNodes(project,
 * createModuleNode) fixes the grouping and order. The other builders pass it a callback that turns
 * one module into a node, or returns null to leave that module out. Folder nodes are built
 * recursively, and entities and documents exported at API level get an eye badge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Common;

namespace Zenranix.Modeler.Projects
{
    public static class Trees
    {
        /// <summary>
        /// Resolved on first use and then shared by every node this class builds.
        /// </summary>
        private static readonly Lazy<IIconManager> iconManager = new Lazy<IIconManager>(ServiceLocator.ObsoleteResolve<IIconManager>);

        public static List<Node> Entities(IHasContext context, bool draggable, bool paths, Func<IEntity, bool> predicate = null, bool includeAllModules = false)
        {
            var project = context.GetProject();
            return GetModuleNodes(project, module =>
            {
                Node moduleNode = new Node(module, module.Name, iconManager.Value.GetIcon(module), false, true, false, null, null, "", false, true);

                // A null predicate accepts every entity.
                var list = module.DomainModel.Entities.Where(predicate ?? (_ => true)).ToList();
                // A module with no matching entities yields null, which GetModuleNodes drops
                // through SelectNotNull, unless includeAllModules keeps the empty module node.
                if (!list.Any() && !includeAllModules)
                    return null;
                moduleNode.AddRange(list.Select(e => EntityNode(e, draggable, paths)));
                return moduleNode;
            });
        }

        public static Node EntityNode(IEntity entity, bool draggable, bool paths)
        {
            // With paths set, the node carries a RootEntityPath for the entity instead of the
            // entity itself.
            var tag = paths ? (object)new RootEntityPath(entity) : entity;
            var badge = entity.ExportLevel == ExportLevel.API ? EtoIcons.Eye : null;
            return new Node(tag, entity.Name, iconManager.Value.GetIcon(entity), draggable, true, false, null, badge, "", false, true);
        }

        public static List<Node> GetDocumentNodes<TDocument>(this IHasContext context, bool draggable = false)
        {
            return GetDocumentNodes(context, draggable, d => d is TDocument);
        }

        /// <summary>
        /// Only the modules of the given categories (system, user, marketplace) are shown.
        /// </summary>
        public static List<Node> GetDocumentNodes<TDocument>(this IHasContext context, bool draggable, ModuleCategory moduleCategory)
        {
            return GetModuleNodes(context.GetProject(),
                module => IsInCategory(module, moduleCategory) ? GetFolderBaseNode(module, draggable, d => d is TDocument) : null);
        }

        /// <summary>
        /// System status wins over App Store origin. Example: a system module that is also
        /// FromAppStore counts only as System, so it matches a filter only when the System flag is
        /// set.
        /// </summary>
        private static bool IsInCategory(IModule module, ModuleCategory moduleCategory)
        {
            var category = module.IsSystemModule ? ModuleCategory.System
                : module.FromAppStore ? ModuleCategory.AppStore
                : ModuleCategory.User;
            return (moduleCategory & category) != 0;
        }

        public static List<Node> GetDocumentNodes(IHasContext context, bool draggable, Func<INamedDocument, bool> predicate)
        {
            return GetModuleNodes(context.GetProject(), draggable, predicate).ToList();
        }

        private static IEnumerable<Node> GetModuleNodes(IProject project, bool draggable, Func<INamedDocument, bool> predicate)
        {
            return GetModuleNodes(project, module => GetFolderBaseNode(module, draggable, predicate));
        }

        /// <summary>
        /// The modules of the given categories (system, user, marketplace), each with the documents
        /// the predicate takes.
        /// </summary>
        public static List<Node> GetModuleNodes(IProject project, bool draggable, Func<INamedDocument, bool> predicate, ModuleCategory moduleCategory)
        {
            return GetModuleNodes(project, module => IsInCategory(module, moduleCategory) ? GetFolderBaseNode(module, draggable, predicate) : null);
        }

        public static List<Node> GetModuleNodes(IProject project, Func<IModule, Node> createModuleNode)
        {
            // Enumerated twice below, once to fill the marketplace group and once to test whether
            // the group is shown.
            var marketplaceSourceModules = project.GetOrderedModules(ModuleTypeFilter.Source, AppStoreModuleFilter.FromAppStore);

            var protectedModules = project.GetModules(ModuleTypeFilter.Protected);
            // Materialized because it is both tested with Any and enumerated to fill the add-ons
            // group.
            var protectedAddOnModules = protectedModules.Where(m => m.IsAddOnModule).ToList();
            var protectedSolutionModules = protectedModules.Where(m => m.IsSolutionModule);
            var systemModule = project.GetSystemModule();
            var userSourceModules = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore);

            // The system module always leads this list, before the user source and protected
            // solution modules ordered by SortIndex. Protected modules that are neither add-on nor
            // solution modules appear in no group.
            var otherModules = new List<IModule> { systemModule };
            otherModules.AddRange(userSourceModules.Concat(protectedSolutionModules).OrderBy(m => m.SortIndex));

            var appStoreNode = new Node(new object(), "Marketplace modules", EtoIcons.ModuleImported, false, true, false, null, null, "", false, true);
            appStoreNode.AddRange(marketplaceSourceModules.SelectNotNull(createModuleNode));

            var addOnModulesNode = new Node(new object(), "Add-ons", EtoIcons.Module, false, true, false, null, null, "", false, true);
            addOnModulesNode.AddRange(protectedAddOnModules.SelectNotNull(createModuleNode));

            var nodes = otherModules.SelectNotNull(createModuleNode);
            // Each group is shown when such modules exist, even if the callback returned null for
            // every one of them.
            if (protectedAddOnModules.Any())
                nodes = nodes.Prepend(addOnModulesNode);
            // Prepended after the add-ons group, so the final order is marketplace group, add-ons
            // group, then the remaining modules.
            if (marketplaceSourceModules.Any())
                nodes = nodes.Prepend(appStoreNode);
            return nodes.ToList();
        }

        /// <summary>
        /// Subfolders come first, sorted by name, and are kept even when none of their documents
        /// pass the predicate; the folder's own accepted documents follow, also sorted by name.
        /// </summary>
        private static Node GetFolderBaseNode(IFolder folder, bool draggable, Func<INamedDocument, bool> predicate)
        {
            var folderNode = new Node(folder, folder.Name, iconManager.Value.GetIcon(folder), false, false, false, null, null, "", false, true);
            var nodes = folder.Folders.OrderBy(f => f.Name).Select(subfolder => GetFolderBaseNode(subfolder, draggable, predicate));
            folderNode.AddRange(nodes);
            var docs = folder.GetDocuments(false).Where(predicate).OrderBy(d => d.Name).Select(doc =>
            {
                var badge = (doc as IHasExportLevel)?.ExportLevel == ExportLevel.API ? EtoIcons.Eye : null;
                return new Node(doc, doc.Name, iconManager.Value.GetIcon(doc), draggable, true, false, null, badge, "", false, true);
            });

            folderNode.AddRange(docs);
            return folderNode;
        }
    }
}
