/*
 * Carries out the project explorer's actions on documents, folders and modules: moving,
 * duplicating, deleting, copying, adding, importing, exporting, renaming and toggling flags. Most
 * methods hand the work to an injected service. Moves first work out the new names and
 * identifiers, then pass the tree change as a delegate to renamer.RenameWithoutUndo so that
 * references follow the move. One piece of state is shared: AddFolder and EditAndSelect store the
 * new element in elementToSelect before raising the project's structure change.
 * OnAfterProjectStructureChanged, subscribed in the constructor, then selects and focuses that
 * element and clears it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Documentation;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    [Service]
    internal class ExplorerOperations : IExplorerOperations
    {
        private readonly IDocumentPackageExporter documentPackageExporter;
        private readonly IStorageUI storageUI;
        private readonly IDocumentPackageImporterUI documentPackageImporterUI;
        private readonly IModuleHandler moduleHandler;
        private readonly IModulePackageImporter modulePackageImporter;
        private readonly IProjectPackageExporterUI projectPackageExporterUI;
        private readonly IDocumentationExporter documentationExporter;
        private readonly IModulePackageExporterUI modulePackageExporter;
        private readonly IRevUtil revUtil;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IIconManager iconManager;
        private readonly IOverviewPagesGenerator overviewPagesGenerator;
        /// <summary>
        /// Ordered by Weight in GetExportMenuItems; a provider returning no item for a module is
        /// left out.
        /// </summary>
        private readonly IEnumerable<IExportModuleMenuItemProvider> exportModuleMenuItemProviders;
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IDialogs dialogs;
        private readonly ICopyPaster copyPaster;
        private readonly ISafeDocumentRenamer safeDocumentRenamer;
        private readonly IFileContentDuplicator fileContentDuplicator;
        private readonly IProjectManager projectManager;
        private readonly IDevSettingsProvider devSettingsProvider;
        /// <summary>
        /// Source of the IDE's own entries in GetAddDocumentItems.
        /// </summary>
        private readonly IEnumerable<INamedDocumentTypeView> documentTypeViews;
        private readonly IProjectTreeProvider projectTreeProvider;
        private readonly Zenranix.Modeler.Theming.IImageEditor imageEditor;
        private readonly IRenamer renamer;
        /// <summary>
        /// Consulted in GetAddDocumentItems both for the extensions' own add-document entries and
        /// to hide IDE views whose type an extension already adds.
        /// </summary>
        private readonly IEnumerable<Extensibility.IExtensionRegistry> extensionRegistries;

        /// <summary>
        /// Exposed so that tree nodes can reach selection and edit actions, such as Paste in
        /// FolderBaseNode.
        /// </summary>
        public IProjectExplorerManager ProjectExplorerManager { get; }

        public IUsageFinder UsageFinder { get; }

        /// <summary>
        /// Read from the settings provider on every access, not cached.
        /// </summary>
        public bool IsDevModeEnabled => devSettingsProvider.IsDevModeEnabled;

        public ExplorerOperations(
            IDocumentPackageExporter documentPackageExporter,
            IStorageUI storageUI,
            IDocumentPackageImporterUI documentPackageImporterUI,
            IModuleHandler moduleHandler,
            IModulePackageImporter modulePackageImporter,
            IProjectPackageExporterUI projectPackageExporterUI,
            IDocumentationExporter documentationExporter,
            IModulePackageExporterUI modulePackageExporter,
            IRevUtil revUtil,
            IUpdaterFactory updaterFactory,
            IIconManager iconManager,
            IOverviewPagesGenerator overviewPagesGenerator,
            IEnumerable<IExportModuleMenuItemProvider> exportModuleMenuItemProviders,
            IBackgroundCheckerUI backgroundCheckerUI,
            IStatusCacheManager statusCacheManager,
            IOnlineServicesManager onlineServicesManager,
            IProjectExplorerManager projectExplorerManager,
            ICopyPaster copyPaster,
            IDialogs dialogs,
            ISafeDocumentRenamer safeDocumentRenamer,
            IFileContentDuplicator fileContentDuplicator,
            IProjectManager projectManager,
            IUsageFinder usageFinder,
            IDevSettingsProvider devSettingsProvider,
            IEnumerable<INamedDocumentTypeView> documentTypeViews,
            IProjectTreeProvider projectTreeProvider,
            Zenranix.Modeler.Theming.IImageEditor imageEditor,
            IRenamer renamer,
            IEnumerable<Extensibility.IExtensionRegistry> extensionRegistries)
        {
            this.extensionRegistries = extensionRegistries;
            this.documentPackageExporter = documentPackageExporter;
            this.storageUI = storageUI;
            this.documentPackageImporterUI = documentPackageImporterUI;
            this.moduleHandler = moduleHandler;
            this.modulePackageImporter = modulePackageImporter;
            this.projectPackageExporterUI = projectPackageExporterUI;
            this.documentationExporter = documentationExporter;
            this.modulePackageExporter = modulePackageExporter;
            this.revUtil = revUtil;
            this.updaterFactory = updaterFactory;
            this.iconManager = iconManager;
            this.overviewPagesGenerator = overviewPagesGenerator;
            this.exportModuleMenuItemProviders = exportModuleMenuItemProviders;
            this.backgroundCheckerUI = backgroundCheckerUI;
            this.statusCacheManager = statusCacheManager;
            this.onlineServicesManager = onlineServicesManager;
            ProjectExplorerManager = projectExplorerManager;
            this.copyPaster = copyPaster;
            this.dialogs = dialogs;
            this.safeDocumentRenamer = safeDocumentRenamer;
            this.fileContentDuplicator = fileContentDuplicator;
            this.projectManager = projectManager;
            UsageFinder = usageFinder;
            this.devSettingsProvider = devSettingsProvider;
            this.documentTypeViews = documentTypeViews;
            this.projectTreeProvider = projectTreeProvider;
            this.imageEditor = imageEditor;
            this.renamer = renamer;

            // Every structure change reaches OnAfterProjectStructureChanged, which does nothing
            // unless an element is waiting to be selected.
            projectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;
        }

        /// <summary>
        /// Each document is moved on its own, so one refused move skips only that document and the
        /// rest still go.
        /// </summary>
        public void MoveDocuments(IEnumerable<INamedDocument> documents, IFolder targetFolder)
        {
            foreach (var document in documents)
            {
                MoveDocument(document, targetFolder);
            }
        }

        public void MoveDocument(INamedDocument document, IFolder targetFolder)
        {
            var renames = new List<IdentifierRename>();
            // Within the same module the name is kept. Across modules the target module supplies a
            // name that is unique among its documents of that type.
            string newName = document.GetModule() != targetFolder.GetModule() ?
                                 targetFolder.GetModule().GetUniqueDocumentName(document.DocumentType, document.Name) : document.Name;
            var newIdentifier = document.DocumentType.CreateIdentifier(targetFolder.GetModule(), newName);
            renames.Add(new IdentifierRename(document.Identifier, newIdentifier));
            // The file move is checked and done in one call; if it fails, nothing is renamed and
            // the tree is left as it was.
            if (!document.MoveFile(ActionMode.CheckAndDo, targetFolder.GetModule(), newName)) { return; }
            // The delegate does the tree change that goes with the identifier rename: it detaches
            // the document from its old container, renames it, and adds it to the target folder.
            renamer.RenameWithoutUndo(targetFolder.GetProject(), renames, delegate
                {
                    document.Container.RemoveDocument(document);
                    document.UnsafeRename(newName);
                    targetFolder.AddDocument(document, true, false, true);
                }, null, true);
        }

        /// <summary>
        /// Duplicates are made one by one into the same target, and the returned copies are
        /// discarded.
        /// </summary>
        public void DuplicateDocuments(IEnumerable<INamedDocument> originalDocuments, IFolder target)
        {
            foreach (var original in originalDocuments)
            {
                DuplicateDocument(original, target);
            }
        }

        public void DuplicateDocumentAndOpen(INamedDocument original, IFolder target)
        {
            DocumentUtil.Edit(DuplicateDocument(original, target), default(FocusInfo), false);
        }

        /// <summary>
        /// The original's identifier is captured before copying and passed with the copy's name to
        /// the renamer. The file system is then updated for the copy, and only after that is the
        /// copy added to the target folder, which is also the return value.
        /// </summary>
        public INamedDocument DuplicateDocument(INamedDocument original, IFolder target)
        {
            Identifier originalID = original.Identifier;
            INamedDocument duplicate = Replicator.MakeCopy(original, target);
            safeDocumentRenamer.Rename(duplicate, originalID, duplicate.Name);
            fileContentDuplicator.UpdateFileSystemForDuplicate(original, duplicate);
            target.AddDocument(duplicate, true, true, true);
            return duplicate;
        }

        public void ExportDocument(INamedDocument document)
        {
            documentPackageExporter.Export(document);
        }

        public void ToggleExclusions(IEnumerable<INamedDocument> documents, bool exclusion)
        {
            foreach (var document in documents)
            {
                // The project is looked up per document, so documents from different projects each
                // go through their own project's updater.
                var project = document.GetProject();
                // Each document is updated on its own and gets the given exclusion.
                updaterFactory.Create(project).UpdateDocument(document, "", () => document.Excluded = exclusion);
            }
        }

        public void CopyDocuments(IEnumerable<INamedDocument> documents)
        {
            copyPaster.CopyDocuments(documents);
        }

        public void CopyFolder(IConcreteFolder folder)
        {
            copyPaster.CopyFolder(folder);
        }

        public void DeleteDocuments(IEnumerable<INamedDocument> documents)
        {
            // The input is materialised once, because it is checked for emptiness, read for its
            // first item, confirmed as a whole and then iterated.
            var documentList = documents.ToList();
            // With no documents there is nothing to confirm, so no dialog is shown.
            if (!documentList.Any()) { return; }
            // One Deleter, built around the first document, serves the whole list. The user
            // confirms once for all documents, not once per document.
            var deleter = new Deleter(documentList.First(), null, null);
            if (!deleter.ConfirmDeleteWithoutUndo(documentList)) { return; }
            foreach (var document in documentList)
            {
                // Each document is deleted through the deleter; the delegate detaches it from its
                // container, and the predicate always answers true.
                deleter.DeleteUnit(document, delegate { document.Container.RemoveDocument(document); }, () => true);
            }
        }

        public void MoveFolder(IConcreteFolder subject, IFolder targetFolder)
        {
            // Names are compared with ==, so a name that differs only in letter case does not
            // count as a clash here.
            if (targetFolder.Folders.Any(f => f.Name == subject.Name))
            {
                dialogs.Error(string.Format("Cannot move the folder '{0}'. " +
                                            "A folder with that name already exists in the destination folder.", subject.Name));
                return;
            }
            var subjectDocuments = subject.GetDocuments(true, false).ToList();
            var renames = new List<IdentifierRename>();
            var newNames = new Dictionary<IDocument, string>();
            var targetModule = targetFolder.GetModule();
            // Within one module every document keeps its name. Across modules each one gets a name
            // that is unique in the target module.
            bool sameModule = subject.GetModule() == targetModule;
            // First phase: every document's file move is only checked. The first refusal returns
            // before any file has moved, and the renames gathered so far are dropped.
            foreach (var doc in subjectDocuments)
            {
                var newName = sameModule ? doc.Name : targetModule.GetUniqueDocumentName(doc.DocumentType, doc.Name);
                renames.Add(new IdentifierRename(doc.Identifier, doc.DocumentType.CreateIdentifier(targetModule, newName)));
                newNames.Add(doc, newName);
                if (!doc.MoveFile(ActionMode.Check, targetModule, newName)) { return; }
            }
            // Second phase: the moves that all passed the check are now carried out; their results
            // are not inspected.
            foreach (var doc in subjectDocuments)
            {
                doc.MoveFile(ActionMode.Do, targetModule, newNames[doc]);
            }

            var project = targetFolder.GetProject();
            // Inside the rename, the folder is detached, then added and saved under the target.
            // After that its documents are renamed in one batch to the names chosen above.
            renamer.RenameWithoutUndo(project, renames, delegate
            {
                subject.Container.RemoveFolder(subject);
                AddAndSaveFolder(targetFolder, subject);
                updaterFactory.Create(project).UpdateDocuments("Renaming documents", subjectDocuments, "rename document", document => document.UnsafeRename(newNames[document]));
            }, null, true);
        }

        public void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after)
        {
            moduleHandler.MoveModule(project, moduleToMove, targetModule, after);
        }

        /// <summary>
        /// Returns the new folder, or null when the user cancels.
        /// </summary>
        public IFolder AddFolder(IFolder container)
        {
            // The same list of existing names drives both the suggested default name and the
            // validation of the name the user types.
            IList<string> existingNames = container.GetFolderNames();
            string newName = StringUtil.GetUniqueNameIgnoreCase("Folder", existingNames);
            using (NameEditorForm nameEditorForm = new NameEditorForm("Add Folder", newName))
            {
                // Contains on the list is an exact, case-sensitive match, while the default name
                // above is made unique ignoring case.
                nameEditorForm.ValidateName(name => Result.Conditional(!existingNames.Contains(name), "A folder named '" + name + "' already exists at this location."));
                if (nameEditorForm.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                var folder = new Folder(container, nameEditorForm.SelectedName);

                // The folder is added and saved first; then it is stored for selection before the
                // structure change is raised, so that OnAfterProjectStructureChanged can select
                // it.
                AddAndSaveFolder(container, folder);
                elementToSelect = folder;
                container.GetProject().RaiseStructureChanged();
                return folder;
            }
        }

        public void AddDocument()
        {
            // The dialog starts at the deepest editable container for the current selection; on OK
            // the chosen container and type view go to the overload below.
            IFolder containerForSelection = ProjectExplorerManager.GetDeepestEditableContainerForSelection();
            using (NewDocumentForm newDocumentForm = new NewDocumentForm(this, this.statusCacheManager, this.onlineServicesManager, this.dialogs, projectManager.Project, containerForSelection))
            {
                if (newDocumentForm.ShowDialog() == DialogResult.OK)
                {
                    AddDocument(newDocumentForm.SelectedContainer, newDocumentForm.SelectedDocumentTypeView);
                }
            }
        }

        public void AddDocument(IFolder container, INamedDocumentTypeView documentTypeView)
        {
            // The type view may produce no document; in that case nothing is added and nothing is
            // opened.
            var documentOption = documentTypeView.CreateDocument(container, null);
            if (!documentOption.HasValue) { return; }
            AddDocument(container, documentOption.Value);
        }

        /// <summary>
        /// Adds a document made elsewhere (an add-document item's factory), opens it in its editor
        /// and selects it in the tree.
        /// </summary>
        public void AddDocument(IFolder container, INamedDocument document)
        {
            container.AddDocument(document, true, false);
            EditAndSelect(document);
        }

        /// <summary>
        /// Shared by the add paths above and passed as a callback to the extension entries in
        /// GetAddDocumentItems. The document is stored before the structure change is raised, so
        /// the handler can select it.
        /// </summary>
        private void EditAndSelect(INamedDocument document)
        {
            DocumentUtil.Edit(document, default(FocusInfo), true);
            elementToSelect = document;
            document.GetProject().RaiseStructureChanged();
        }

        /// <summary>
        /// The document types a user may add, by category (lightest category first), each type
        /// with its name, icon and the way it creates a document in a folder.
        /// </summary>
        public IReadOnlyList<(string category, IReadOnlyList<AddDocumentItem> items)> GetAddDocumentItems()
        {
            // The loaded extensions' entries follow the IDE's in their category (a category of their own comes last); an
            // extension's entry stands for the IDE's bare document of a type it edits.
            var extensionItems = Extensibility.ExtensionAddDocumentItems.Get(extensionRegistries, EditAndSelect).ToList();
            // Only views that are visible, have a category and whose type no extension adds are
            // kept. Groups follow the lowest category weight found among their views, and views
            // within a group follow their own weight. For example, views in Pages (weight 10) and
            // Logic (weight 20), with extension entries in Logic and in Reports, give Pages, then
            // Logic with the extension entry after its views, then Reports.
            var groups = documentTypeViews
                .Where(view => view.Visible && view.Category != null && !Extensibility.ExtensionAddDocumentItems.AddsDocumentsOf(extensionRegistries, view.Type))
                .GroupBy(view => view.Category.Name)
                .OrderBy(group => group.Min(view => view.Category.Weight))
                .Select(group => (group.Key, (IReadOnlyList<AddDocumentItem>)group
                    .OrderBy(view => view.Weight)
                    .Select(view => new AddDocumentItem(view.Name, view.EtoIcon, folder => view.CreateDocument(folder)))
                    .Concat(extensionItems.Where(entry => entry.category == group.Key).Select(entry => entry.item))
                    .ToList()))
                .ToList();
            // Extension entries whose category matches no IDE group form new groups. GroupBy keeps
            // these in the order their categories first appear.
            return groups.Concat(extensionItems.Where(entry => groups.All(group => group.Key != entry.category))
                    .GroupBy(entry => entry.category)
                    .Select(group => (group.Key, (IReadOnlyList<AddDocumentItem>)group.Select(entry => entry.item).ToList())))
                .ToList();
        }

        /// <summary>
        /// The tree of the open app's modules and folders, as the new-document dialog shows it.
        /// </summary>
        public IReadOnlyList<INode> CreateProjectTree()
        {
            // Passes itself so the tree's nodes can call back into these operations.
            return projectTreeProvider.CreateProjectTree(ProjectTreeType.NewDocumentDialog, this);
        }

        /// <summary>
        /// Set by AddFolder and EditAndSelect and used at most once, by the next structure-change
        /// notification.
        /// </summary>
        private object elementToSelect;

        private void OnAfterProjectStructureChanged()
        {
            if (elementToSelect == null)
            {
                return;
            }
            try
            {
                // The finally block clears the pending element even when selecting or focusing
                // throws, so a failed selection is never retried on a later change.
                ProjectExplorerManager.SelectElement(elementToSelect);
                ProjectExplorerManager.Focus();
            }
            finally
            {
                elementToSelect = null;
            }
        }

        /// <summary>
        /// Used both for new folders and for folders moved by MoveFolder; the folder is saved as a
        /// unit of the target's project.
        /// </summary>
        private void AddAndSaveFolder(IFolder targetFolder, IConcreteFolder folder)
        {
            targetFolder.AddFolder(folder);
            storageUI.SaveUnit(targetFolder.GetProject(), folder, null);
        }

        public void SelectAndImportDocument(IFolder targetFolder)
        {
            documentPackageImporterUI.SelectAndImportDocument(targetFolder);
        }

        public IModule AddModule(IProject project, string name)
        {
            // The module is created outside the project and then registered as a user module
            // through the module handler.
            Module module = new Module(project, name);            
            moduleHandler.AddUserModule(project, module);
            return module;
        }

        public void ImportModule(IProject project, string moduleFilePath)
        {
            modulePackageImporter.ImportModule(project, moduleFilePath);
        }

        public void ExportProject(IProject project)
        {
            projectPackageExporterUI.Export(project);
        }

        public void ExportDocumentation(IProject project, string filePath)
        {
            documentationExporter.Export(project, filePath);
        }

        public void DeleteFolder(IConcreteFolder subject)
        {
            // Folders are deleted as units without an identifier; the delegate detaches the folder
            // from its container.
            new Deleter(subject, null, null).DeleteUnidentifiableUnit(subject, delegate { subject.Container.RemoveFolder(subject); });
        }

        public bool RenameFolder(IConcreteFolder folder, string newName)
        {
            // The folder's rename is checked and done in one call; the result tells the caller
            // whether it went through.
            return folder.Rename(renamer, storageUI, ActionMode.CheckAndDo, newName, true);
        }

        public void ExportModule(IModule module)
        {
            modulePackageExporter.AskAndExportFiles(module, "Export Module Package");
        }

        public void DeleteModule(IModule module)
        {
            moduleHandler.DeleteModule(module);
        }

        public void RevertChangedDocument(IStorageUnit unit)
        {
            revUtil.RevertChangedDocument(unit, RevOperationSource.ProjectExplorer);
        }

        public Image GetEtoIcon(IStorageUnit unit, bool makeSemiTransparent = false)
        {
            var icon = iconManager.GetIcon(unit);
            // The semi-transparent variant is made from the looked-up icon only when asked for.
            return makeSemiTransparent ? imageEditor.MakeSemiTransparent(icon) : icon;
        }

        public Image GetEtoIcon(System.Type unitType, bool makeSemiTransparent = false)
        {
            var icon = iconManager.GetIcon(unitType);
            return makeSemiTransparent ? imageEditor.MakeSemiTransparent(icon) : icon;
        }

        /// <summary>
        /// Returns the System.Drawing icon for controls that still use that type, next to the Eto
        /// images above.
        /// </summary>
        public System.Drawing.Image GetIcon(IStorageUnit unit)
        {
            return iconManager.GetLegacyIcon(unit);
        }

        /// <summary>
        /// Overview pages for every entity of the module's domain model.
        /// </summary>
        public void GenerateOverviewPages(IModule module, string languageCode)
        {
            // One generator call per entity of the module's domain model; a model without entities
            // produces nothing.
            foreach (var entity in module.DomainModel.Entities)
            {
                overviewPagesGenerator.GenerateOverviewPages(module, entity);
            }
        }

        public void ToggleThemeModule(IModule module)
        {
            // A module is a unit of its own, not a document: it is written as the unit it is.
            module.IsThemeModule = !module.IsThemeModule;
            storageUI.SaveUnit(module.GetProject(), module);
        }

        /// <summary>
        /// Development aid: makes an App Store module an ordinary one again.
        /// </summary>
        public void ClearAppStoreInfo(IModule module)
        {
            // Every App Store field is reset before one save writes the module.
            module.FromAppStore = false;
            module.AppStoreGuid = null;
            module.AppStoreVersionGuid = null;
            module.AppStoreVersion = null;
            module.AppStorePackageId = null;
            storageUI.SaveUnit(module.GetProject(), module);
        }

        /// <summary>
        /// Asks for a name; a failure when the user cancels.
        /// </summary>
        public Result<string> EditName(LocalizableString formTitle, string initialName, bool usePasswordChar = false, System.Func<string, bool> checkNameFunc = null, System.Func<string, Result> validateNameFunc = null)
        {
            using (NameEditorForm nameEditorForm = new NameEditorForm(formTitle, initialName))
            {
                nameEditorForm.UsePasswordChar = usePasswordChar;
                // The name check and the validation are attached only when the caller supplies
                // them.
                if (checkNameFunc != null) nameEditorForm.CheckName(checkNameFunc);
                if (validateNameFunc != null) nameEditorForm.ValidateName(validateNameFunc);
                // Only OK gives a success carrying the entered name; every other dialog result
                // gives the failure "Cancelled".
                return nameEditorForm.ShowDialog() == DialogResult.OK
                    ? Result.Success(nameEditorForm.SelectedName)
                    : Result.Failure<string>("Cancelled");
            }
        }

        public IEnumerable<MenuItemModel> GetExportMenuItems(IModule module)
        {
            // Providers are asked in ascending weight order, and null menu items are skipped.
            return exportModuleMenuItemProviders.OrderBy(p => p.Weight).SelectNotNull(p => p.GetMenuItem(module));
        }

        public IFolder SelectFolder(IProject project)
        {
            List<Node> modulesAndFolders = GetModulesAndFolders();
            var pickedNode = CommonSelectors.Select<IFolder>("Select Folder or Module", modulesAndFolders);
            // Null means no folder or module was picked.
            if (!pickedNode.HasValue) { return null; }
            return pickedNode.Value;

            List<Node> GetModulesAndFolders()
            {
                // Only the tree's top-level entries of type Node are kept, and only those are set
                // to open expanded, not their descendants.
                List<Node> result = projectTreeProvider.CreateProjectTree(ProjectTreeType.NewDocumentDialog, this).OfType<Node>().ToList();
                foreach (Node node in result)
                {
                    node.InitiallyExpanded = true;
                }
                return result;
            }
        }

        public bool CheckForErrors()
        {
            // Runs a full check through the background checker UI and reports only whether any
            // errors were found.
            return this.backgroundCheckerUI.Check().HasErrors;
        }
    }
}
