/*
 * Builds the root node of the project explorer tree. ProjectNodeProvider collects children from
 * the registered item providers in weight order and yields one ProjectNode, labelled "Solution" or
 * "App" with the on-disk app name and any version text. ProjectDocumentsNodeProvider contributes
 * the project documents, but only for the project explorer. ProjectNode offers adding and
 * importing modules, app and documentation export, and version-control menu entries, while rename
 * and delete do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using static Zenranix.Modeler.Utility.StringUtil;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers.ProjectNode
{
    [Service]
    public class ProjectDocumentsNodeProvider : IProjectNodeItemProvider
    {
        readonly IDynamicContextMenuProvider dynamicContextMenuProvider;

        public ProjectDocumentsNodeProvider(IDynamicContextMenuProvider dynamicContextMenuProvider)
        {
            this.dynamicContextMenuProvider = dynamicContextMenuProvider;
        }

        public double Weight => 0;

        public IEnumerable<IProjectExplorerNode> GetItems(ProjectExplorerTreeInfo info,
            IExplorerOperations explorerOperations)
        {
            // Each document's own type creates its node, lowest type weight first; the query is
            // deferred and runs when the caller enumerates it.
            return info.ForProjectExplorer
                ? info.Project.ProjectDocuments.OrderBy(document => document.Type.Weight).Select(document =>
                    document.Type.CreateProjectExplorerNode(explorerOperations, dynamicContextMenuProvider, document, info))
                : Enumerable.Empty<IProjectExplorerNode>();
        }
    }

    internal class ProjectNode : ProjectExplorerNode
    {
        readonly IUsagesProvider usagesProvider;
        readonly IProject project;
        readonly IDialogs dialogs;

        static string BuildProjectNodeLabel(ProjectExplorerTreeInfo info, string appType, IAppDescriptionProvider appDescriptionProvider)
        {
            // For example, appType App and an on-disk name Shop give App 'Shop'; a non-empty
            // version text V is appended after a space, giving App 'Shop' V.
            var label = $"{appType} '{appDescriptionProvider.GetOnDiskAppDescription(info.Project.FilePath).Name}'";
            var version = appDescriptionProvider.GetSolutionVersionDescription(info.Project);

            // Null and empty version texts are both skipped, so no trailing space is added.
            if (version != null && version.Length > 0)
                label += " " + version;

            return label;
        }

        internal ProjectNode(IExplorerOperations explorerOperations, IAppDescriptionProvider appDescriptionProvider,
            IUsagesProvider usagesProvider, IProject project, IList<IProjectExplorerNode> children,
            ProjectExplorerTreeInfo info, IDialogs dialogs, string appType, bool isRedistributable) :
            base(explorerOperations, project,
                BuildProjectNodeLabel(info, appType, appDescriptionProvider),
                isRedistributable ? EtoIcons.Solution : EtoIcons.Project,
                false,
                children, info, "", false, true)
        {
            this.usagesProvider = usagesProvider;
            this.project = project;
            this.dialogs = dialogs;
        }

        public override Guid Id => project.ID;

        public override void Rename()
        {
            // Renaming from this node does nothing.
            return;
        }

        public override void CollectContextMenuItems(IList<MenuItemModel> items)
        {
            // Items appear in the order added: module actions, a separator, app export, a
            // separator, documentation export, then the version-control entries.
            items.Add(new ActionMenuItemModel("Add module…", AddModule, EtoIcons.Module));

            items.Add(new ActionMenuItemModel("Import module package…", ImportModule));
            items.Add(new SeparatorMenuItemModel());

            items.Add(new ActionMenuItemModel("Export app package…", () => explorerOperations.ExportProject(project)));
            items.Add(new SeparatorMenuItemModel());

            items.Add(new ActionMenuItemModel("Export documentation…", delegate
            {
                // The default file name is the project name plus .html, and a null path skips the
                // export.
                var path = dialogs.SaveFile("Export Documentation", "HTML files (*.html)|*.html", project.Name + ".html");
                if (path != null) explorerOperations.ExportDocumentation(project, path);
            }));

            CollectVersionControlContextMenu(items);
        }

        void AddModule()
        {
            // Names of all modules, under both app-store filter values, go to GetUniqueName
            // together with the base name Module and a factory that wraps each candidate in a
            // ModuleIdentifier.
            var mapping = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
                .Select(m => m.Name);

            var defaultName = usagesProvider.GetUniqueName(project, "Module", mapping,
                name => new ModuleIdentifier(name));
            // The proposed name is checked by project.ValidateModuleName; only a successful result
            // adds the module and opens its domain model for editing.
            var name = explorerOperations.EditName("Add module", defaultName, false, null, project.ValidateModuleName);

            if (name.Successful) DocumentUtil.Edit(explorerOperations.AddModule(project, name.Value).DomainModel, FocusInfo.ForNewDocument());
        }

        void ImportModule()
        {
            // The filter accepts both .mpk and .mxmodule packages, and a null path skips the
            // import.
            string path = dialogs.OpenFile("Import Module From Package", "Zenranix Packages (*.mpk;*.mxmodule)|*.mpk;*.mxmodule");
            if (path != null) explorerOperations.ImportModule(project, path);
        }

        public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
        {
        }

        public override bool CanDelete() => false;
    }

    [Service]
    public class ProjectNodeProvider : IProjectTreeNodeProvider
    {
        readonly IProjectNodeItemProvider[] itemProviders;
        readonly IDialogs dialogs;
        readonly IAppDescriptionProvider appDescriptionProvider;
        readonly IUsagesProvider usagesProvider;

        public ProjectNodeProvider(IEnumerable<IProjectNodeItemProvider> itemProviders, IDialogs dialogs, IAppDescriptionProvider appDescriptionProvider, IUsagesProvider usagesProvider)
        {
            // Providers are sorted by ascending Weight once, here, which fixes the order of the
            // children in every tree built later.
            this.itemProviders = itemProviders.OrderBy(p => p.Weight).ToArray();
            this.dialogs = dialogs;
            this.appDescriptionProvider = appDescriptionProvider;
            this.usagesProvider = usagesProvider;
        }

        public double Weight => 0;

        public IEnumerable<IProjectExplorerNode> GetNodes(ProjectExplorerTreeInfo info,
            IExplorerOperations explorerOperations)
        {
            var distribution = info.Project.Settings.DistributionSettings;

            // IsDistributable chooses the label word, while a non-blank BasedOnVersion chooses the
            // solution icon; the two are set independently.
            var appType = distribution.IsDistributable ? "Solution" : "App";
            var isRedistributable = !string.IsNullOrWhiteSpace(distribution.BasedOnVersion);

            // ToList runs every provider's deferred query once, before the node is created.
            var children = itemProviders
                .SelectMany(p => p.GetItems(info, explorerOperations))
                .ToList();

            // This is an iterator, so one node is yielded per enumeration and none of the work
            // above runs until the result is enumerated.
            yield return new ProjectNode(explorerOperations, appDescriptionProvider, usagesProvider, info.Project, children,
                info,
                dialogs, appType, isRedistributable);
        }
    }
}
