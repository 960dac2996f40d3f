using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System;
using System.Collections.Immutable;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.ProtectedModules;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
#if !LICENSEMANAGER
#endif

public class NamedDocumentNode : DocumentNode, INamedDocumentNode
{
    /// <summary>
    /// Without an icon, the explorer's icon for the document (an extension's document type gives its own).
    /// </summary>
    public NamedDocumentNode(IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider, INamedDocument namedDocument, ProjectExplorerTreeInfo info, bool isDraggable = true, Eto.Drawing.Image icon = null) 
        : base(explorerOperations, 
               dynamicContextMenuProvider, 
               namedDocument, 
               namedDocument.Name, 
               isDraggable, 
               info, 
               icon ?? explorerOperations.GetEtoIcon(namedDocument, namedDocument.Excluded),
               (namedDocument as IHasExportLevel)?.ExportLevel == ExportLevel.API ? Theming.EtoIcons.Eye : null)
    {
        this.NamedDocument = namedDocument;
        Excluded = namedDocument.Excluded;
    }

    /// <summary>
    /// The form the document types and their own nodes call: they hand on no context menu
    /// provider, so the node keeps the menus it collects.
    /// </summary>
    public NamedDocumentNode(IExplorerOperations explorerOperations, INamedDocument namedDocument, ProjectExplorerTreeInfo info)
        : this(explorerOperations, null, namedDocument, info)
    {
    }

    [NotNull]
    public INamedDocument NamedDocument { get; }

    public override void Rename()
    {
        base.Rename();
        if (NamedDocument.GetModule().Type == ModuleType.Source)
        {
            ShowRenameDialog(NamedDocument, NamedDocument.RenameTabbedDocument);
        }
    }

    public override void CollectContextMenuItems(System.Collections.Generic.IList<Zenranix.Modeler.Controls.Menus.MenuItemModel> items)
    {
        CollectNamedDocumentContextMenu(items);
        CollectVersionControlContextMenu(items);
        if (NamedDocument.GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
        {
            CollectProtectedModulesContextMenu(items);
        }
        AddDynamicContextMenusToContextMenus(items);
    }

    private void CollectProtectedModulesContextMenu(System.Collections.Generic.IList<Zenranix.Modeler.Controls.Menus.MenuItemModel> items)
    {
        var documents = explorerOperations.ProjectExplorerManager.SelectedNamedDocuments.ToList();

        items.EnsureSeparator();

        var exportLevel = NamedDocument is IHasExportLevel { ExportLevel: ExportLevel.API } ? ExportLevel.Hidden : ExportLevel.API;
        var exportLevelString = $"Set export level to '{exportLevel.GetCaption()}'";
        items.Add(new ActionMenuItemModel(exportLevelString, () => DIContainer.ServiceLocator.ObsoleteResolve<IUpdaterFactory>()
            .Create(NamedDocument.GetProject()).UpdateDocuments("Set export level", documents, exportLevelString.LowerCaseFirst(), doc =>
            {
                if (doc is IHasExportLevel exportableDocument)
                {
                    exportableDocument.ExportLevel = exportLevel;
                    ExportLevelUtil.RaiseUndoAwareStructureChanged(exportableDocument);
                }
                
            }), enabled: documents.All(d => d is IHasExportLevel)));
    }

    protected virtual void CollectNamedDocumentContextMenu(System.Collections.Generic.IList<Zenranix.Modeler.Controls.Menus.MenuItemModel> items)
    {
        var selectedDocumentList = explorerOperations.ProjectExplorerManager.SelectedNamedDocuments.ToList();
        var multipleSelected = explorerOperations.ProjectExplorerManager.MultipleDocumentsSelected;
        CollectDocumentContextMenuItems(items);
        if (NamedDocument.GetModule().Type == ModuleType.Source)
        {
            items.EnsureSeparator();
            items.Add(new ActionMenuItemModel("Rename…", Rename, null, Keys.F2, enabled: !multipleSelected));
            items.Add(new ActionMenuItemModel("Duplicate", () => Duplicate(selectedDocumentList)));
            items.Add(new ActionMenuItemModel("Move…", () => Move(selectedDocumentList)));
            items.Add(new ActionMenuItemModel("Delete", () => Delete(selectedDocumentList), null, Keys.Delete, enabled: CanDelete()));
            items.Add(new ActionMenuItemModel("Copy", () => Copy(selectedDocumentList), null, Keys.Control | Keys.C));
            items.Add(new SeparatorMenuItemModel());

            CollectMaiaMenuItems(selectedDocumentList, items);
            CollectIncludeExcludeMenuItems(selectedDocumentList, items);

            items.Add(new SeparatorMenuItemModel());
            items.Add(new ActionMenuItemModel("Export document to file…", () => explorerOperations.ExportDocument(NamedDocument), enabled: !multipleSelected));
        }
        items.Add(new SeparatorMenuItemModel());
        items.Add(new ActionMenuItemModel("Find usages", () =>
        {
            using (PerformanceLogger.Measure(200))
            {
                this.explorerOperations.UsageFinder.FindUsages(NamedDocument);
            }
        }, null, Keys.Control | Keys.Alt | Keys.F, enabled: !multipleSelected));
    }

    protected virtual void CollectMaiaMenuItems(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments, System.Collections.Generic.IList<Zenranix.Modeler.Controls.Menus.MenuItemModel> items)
    {
        // Override can add MAIA menu items
    }

    private void CollectIncludeExcludeMenuItems(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments, System.Collections.Generic.IList<Zenranix.Modeler.Controls.Menus.MenuItemModel> items)
    {
        var (excludedAndPartialyExcludedNodes, nonExcludedNodes) = selectedDocuments.WhereWithRemainder(n => n.Excluded);

        var documentsToBeIncludedList = excludedAndPartialyExcludedNodes.ToList();
        if (documentsToBeIncludedList.Any())
        {
            items.Add(new ActionMenuItemModel("Include in project", () => ToggleExclusions(documentsToBeIncludedList, false)));
        }

        var documentsToBeExcludedList = nonExcludedNodes.ToList();
        if (documentsToBeExcludedList.Any())
        {
            items.Add(new ActionMenuItemModel("Exclude from project", () => ToggleExclusions(documentsToBeExcludedList, true)));
        }
    }

    private void Move(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments)
    {
        IFolder? target = this.explorerOperations.SelectFolder(NamedDocument.GetProject());
        if (target == null)
        {
            return;
        }
        explorerOperations.MoveDocuments(selectedDocuments, target);
    }
    
    private void Duplicate(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments)
    {
        explorerOperations.DuplicateDocuments(selectedDocuments, NamedDocument.Container);
    }

    public override IFolder GetDropTarget()
    {
        return this.NamedDocument.Container;
    }

    public override void Delete(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments)
    {
        this.explorerOperations.DeleteDocuments(selectedDocuments);
    }

    public override bool CanDelete()
    {
        return NamedDocument.GetModule().Type == ModuleType.Source;
    }

    private void ToggleExclusions(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments, bool exclusion)
    {
        explorerOperations.ToggleExclusions(selectedDocuments, exclusion);
    }

    private void Copy(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments)
    {
        explorerOperations.CopyDocuments(selectedDocuments);
    }
}
