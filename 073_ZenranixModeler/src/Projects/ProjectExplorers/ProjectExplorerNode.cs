/*
 * Base class for every node in the project explorer tree. The constructor first computes a
 * version-control status for the node's own storage unit and an inherited status from its
 * already-built children, then picks a pre-icon from both, and only then attaches the children.
 * All status data comes from the ProjectExplorerTreeInfo passed in, so nodes built from the same
 * info agree with each other. Subclasses supply identity, rename and delete behaviour, and can
 * reuse the helpers here for the version-control context menu and the rename dialog.
 */
using Zenranix.Modeler.Common;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Status;

public abstract class ProjectExplorerNode : Node, IProjectExplorerNode
{
    private readonly ProjectExplorerTreeInfo info;
    protected readonly IExplorerOperations explorerOperations;
    /// <summary>
    /// These two services are resolved only when a node first needs them, and each is then shared
    /// by every node, so building a tree does not resolve forms or the image editor up front.
    /// </summary>
    private static readonly Lazy<IVersionControlForms> versionControlForms = new Lazy<IVersionControlForms>(DIContainer.ServiceLocator.ObsoleteResolve<IVersionControlForms>);
    private static readonly Lazy<IImageEditor> imageEditor = new Lazy<IImageEditor>(DIContainer.ServiceLocator.ObsoleteResolve<IImageEditor>);

    public abstract Guid Id { get;}
    public abstract void Rename();
    public abstract void Delete(System.Collections.Generic.IEnumerable<INamedDocument> selectedDocuments);
    public abstract bool CanDelete();

    public Zenranix.Modeler.VersionControl.Api.Status.ProjectStatusKind Status { get; }
    public InheritedStatus InheritedStatus { get; }

    protected ProjectExplorerNode(
        IExplorerOperations explorerOperations,
        IStorageUnit unit,
        string label,
        Image icon,
        bool isDraggable,
        System.Collections.Generic.IList<IProjectExplorerNode> children,
        ProjectExplorerTreeInfo info,
        string postLabel = "",
        bool postLabelTransparent = false,
        bool allowPreIcon = true,
        Image postIcon = null,
        bool isSorted = false,
        bool expandCollapseOnActivate = true) : base(unit, label, icon, isDraggable, isSorted, false, null, postIcon, postLabel, postLabelTransparent, expandCollapseOnActivate)
    {
        this.explorerOperations = explorerOperations;
        this.info = info;

        // Status and InheritedStatus must be set before UpdatePreIcon runs, because it reads both
        // values. InheritedStatus reads the children's own statuses, so the children must be fully
        // constructed before they reach this constructor.
        Status = GetProjectStatusKind(unit, info);
        InheritedStatus = children.GetInheritedStatus();

        this.UpdatePreIcon(info, allowPreIcon);

        this.AddRange(children);
    }

    /// <summary>
    /// This is null when the node's object is not a storage unit.
    /// </summary>
    public IStorageUnit? Unit => this.Object as IStorageUnit;

    public virtual void ActivateNode()
    {
    }

    public virtual IFolder? GetDropTarget()
    {
        return null;
    }

    private static ProjectStatusKind GetProjectStatusKind(IStorageUnit unit, ProjectExplorerTreeInfo info)
    {
        // Unversioned projects report Normal without looking at status items, which are empty in
        // that case anyway; no status icon is shown for them.
        if (!info.IsVersioned)
        {
            return ProjectStatusKind.Normal;
        }

        // For versioned projects, this passes the unit and the status items grouped by unit ID to
        // RevStatusUtil.GetMaxStatus.
        return RevStatusUtil.GetMaxStatus(unit, info.StatusItems);
    }

    protected void CollectVersionControlContextMenu(System.Collections.Generic.IList<MenuItemModel> items)
    {
        var module = Unit.GetModule();
        // Units with no module, and units in source modules, get these entries. Units in any other
        // module type get none.
        if (module is not null && module.Type != ModuleType.Source) return;

        items.EnsureSeparator();
        // History is enabled only in a versioned project and only when a single document is
        // selected.
        items.Add(new ActionMenuItemModel("Show history", () =>  versionControlForms.Value.ShowHistoryForm(Unit, info.IsSprintrProject),
            enabled: info.IsVersioned && !explorerOperations.ProjectExplorerManager.MultipleDocumentsSelected));
        // Revert also needs the status items under this unit's ID to include at least one
        // ModifiedStatusItem.
        items.Add(new ActionMenuItemModel(Zenranix.Modeler.Properties.Resources.RevertChangeButtonText, () => explorerOperations.RevertChangedDocument(Unit), enabled: 
            info.IsVersioned && !explorerOperations.ProjectExplorerManager.MultipleDocumentsSelected && info.StatusItems[Unit.ID].Any(i => i is ModifiedStatusItem)));
    }

    protected void ShowRenameDialog(INamedObject subject, Func<string, bool> rename)
    {
        // The dialog opens with the subject's current name. The rename callback is handed to
        // EditName unchanged.
        explorerOperations.EditName("Rename", subject.Name, false, rename);
    }

    private void UpdatePreIcon(ProjectExplorerTreeInfo treeInfo, bool allowPreIcon)
    {
        // A status icon is shown only when the subclass allows pre-icons and the project is
        // versioned. Otherwise PreIcon starts as null.
        var showStatus = allowPreIcon && treeInfo.IsVersioned;
        PreIcon = showStatus ? RevStatusUtil.GetEtoIcon(Status, InheritedStatus) : null;

        // For an excluded document, the chosen pre-icon is then passed through
        // MakeSemiTransparent.
        if (Object is INamedDocument document && document.Excluded)
        {
            PreIcon = imageEditor.Value.MakeSemiTransparent(PreIcon);
        }
    }
}
