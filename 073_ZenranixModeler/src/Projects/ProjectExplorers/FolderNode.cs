/*
 * Builds the project-explorer tree nodes for folders and modules, choosing each node's icon,
 * whether it can be dragged, and its context-menu items. Each static New method collects the child
 * nodes first and then calls a private constructor, because the constructor derives the icon from
 * those children's inherited change or conflict status. Renaming, moving, copying and deleting are
 * passed on to IExplorerOperations. Editing actions are offered only when the owning module is
 * editable, while version-control items are always appended.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Drawing;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	/// <summary>Displays a folder.</summary>
	internal class FolderNode : FolderBaseNode
	{
		/// <summary>
		/// The three folder images are composed once and shared by every FolderNode; GetIcon
		/// chooses among them.
		/// </summary>
		private static readonly Image folderIcon =
			Icons.Folder;
		private static readonly Image folderChangeIcon =
			Icons.Folder.Overlay(Icons.ChangeOverlay);
		private static readonly Image folderConflictIcon =
			Icons.Folder.Overlay(Icons.ConflictOverlay);

		private readonly IConcreteFolder folder;

		/// <summary>
		/// Children are gathered before construction because the base constructor call needs
		/// GetInheritedStatus(children) to pick the icon.
		/// </summary>
		public static FolderNode New(
			IExplorerOperations explorerOperations, IConcreteFolder folder, ProjectExplorerTreeInfo info)
		{
			List<ProjectExplorerNode> children = new List<ProjectExplorerNode>();
			AddFolderBaseChildren(explorerOperations, folder, children, info);
			return new FolderNode(
				explorerOperations, folder, folder.Name, GetIsDraggable(info, folder), children, info);
		}

		/// <summary>
		/// A folder can be dragged only in the project explorer view and only when it is outside
		/// the project's system module; any other tree view returns false.
		/// </summary>
		internal static bool GetIsDraggable(ProjectExplorerTreeInfo info, IFolder folder)
		{
			var module = folder.GetModule();
			var systemModule = folder.GetProject().GetSystemModule();
			return info.ForProjectExplorer && module != systemModule;
		}

		private FolderNode(
			IExplorerOperations explorerOperations, IConcreteFolder folder, string label,
			bool isDraggable, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info) :
			base(
				explorerOperations, folder, label, GetIcon(GetInheritedStatus(children)), isDraggable,
				children, info, EtoIcons.Folder, true)
		{
			this.folder = folder;
		}

		/// <summary>
		/// Change and Conflict get the matching overlay icon; every other status falls back to the
		/// plain folder icon.
		/// </summary>
		private static Image GetIcon(InheritedStatus inheritedStatus)
		{
			switch (inheritedStatus)
			{
			case InheritedStatus.Change:
				return folderChangeIcon;
			case InheritedStatus.Conflict:
				return folderConflictIcon;
			default:
				return folderIcon;
			}
		}

		public override Guid Id => folder.ID;

		/// <summary>
		/// When the module is not editable the call does nothing, so F2 on a read-only folder has
		/// no effect.
		/// </summary>
		public override void Rename()
		{
			if (folder.GetModule().IsEditable)
			{
				ShowRenameDialog(folder, newName => explorerOperations.RenameFolder(folder, newName));
			}
		}

		/// <summary>
		/// Only this node's folder is passed to DeleteFolder; the selection argument is not
		/// consulted.
		/// </summary>
		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.DeleteFolder(folder);
		}

		/// <summary>
		/// Add/import, rename, move, copy, paste and delete appear only for an editable module;
		/// version-control items are added in every case.
		/// </summary>
		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			if (folder.GetModule().IsEditable)
			{
				CollectAddAndImportItems(items);
				ContextMenuGenerator.EnsureSeparator(items);
				items.Add(new ActionMenuItemModel("Rename…", Rename, keys: Keys.F2, enabled: true));
				items.Add(new ActionMenuItemModel("Move…", Move, enabled: true));
				items.Add(new ActionMenuItemModel("Copy", Copy, keys: Keys.C | Keys.Control, enabled: true));
				ContextMenuGenerator.EnsureSeparator(items);
				CollectPasteAndDeleteItems(items);
			}
			CollectVersionControlContextMenu(items);
		}

		/// <summary>
		/// A null result from SelectFolder ends the move without changes.
		/// </summary>
		private void Move()
		{
			var destination = explorerOperations.SelectFolder(folder.GetProject());
			if (destination == null) return;

			// A destination that this folder contains, such as its own subfolder, is rejected with
			// a message before MoveFolder is called.
			if (folder.ContainsUnit(destination))
			{
				Dialogs.Info("A folder cannot be moved inside itself.");
				return;
			}

			explorerOperations.MoveFolder(folder, destination);
		}

		private void Copy()
		{
			explorerOperations.CopyFolder(folder);
		}

		/// <summary>
		/// Uses the same editability test that controls the editing menu items and Rename.
		/// </summary>
		public override bool CanDelete()
		{
			return folder.GetModule().IsEditable;
		}
	}

	/// <summary>Displays a module.</summary>
	internal class ModuleNode : FolderBaseNode
	{
		/// <summary>
		/// Only the overlays are cached, because the base icon comes from explorerOperations per
		/// module and is composed in GetIcon.
		/// </summary>
		private static readonly Image changeOverlayIcon =
			Icons.ChangeOverlay;
		private static readonly Image conflictOverlayIcon =
			Icons.ConflictOverlay;

		private readonly IModule module;

		private ModuleNode(
			IExplorerOperations explorerOperations, IModule module, string label,
			bool isDraggable, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info) :
			base(
				explorerOperations, module, label, GetIcon(module, children, explorerOperations),
				isDraggable, children, info, explorerOperations.GetEtoIcon(module), true)
		{
			this.module = module;
		}

		/// <summary>
		/// The module's own icon gets a change or conflict overlay when the children report that
		/// status; otherwise it is returned unchanged.
		/// </summary>
		private static Image GetIcon(
			IModule module, IList<ProjectExplorerNode> children, IExplorerOperations explorerOperations)
		{
			Image icon = explorerOperations.GetIcon(module);
			InheritedStatus inheritedStatus = GetInheritedStatus(children);
			if (inheritedStatus == InheritedStatus.Change)
			{
				return icon.Overlay(changeOverlayIcon);
			}
			if (inheritedStatus == InheritedStatus.Conflict)
			{
				return icon.Overlay(conflictOverlayIcon);
			}
			return icon;
		}

		/// <summary>
		/// In the project explorer, the domain model node always comes first, and the module
		/// security node follows only when the project's security level is not CheckNothing; folder
		/// contents come after these.
		/// </summary>
		public static ProjectExplorerNode
			New(IExplorerOperations explorerOperations, IModule module, ProjectExplorerTreeInfo info)
		{
			List<ProjectExplorerNode> children = new List<ProjectExplorerNode>();
			if (info.ForProjectExplorer)
			{
				children.Add(DocumentNode.NewNonNamed(explorerOperations, module.DomainModel, info));

				if (module.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing)
				{
					children.Add(DocumentNode.NewNonNamed(explorerOperations, module.ModuleSecurity, info));
				}
			}
			AddFolderBaseChildren(explorerOperations, module, children, info);

			// Dragging requires the project explorer view, an editable module, and a module not
			// from the app store.
			bool isDraggable = info.ForProjectExplorer && module.IsEditable && !module.FromAppStore;
			return new ModuleNode(explorerOperations, module, module.Name, isDraggable, children, info);
		}

		public override Guid Id => module.ID;

		public override void Rename()
		{
			if (module.GetModule().IsEditable)
			{
				// The rename goes directly to the module with ActionMode.CheckAndDo rather than
				// through explorerOperations.
				ShowRenameDialog(module, newName => module.Rename(ActionMode.CheckAndDo, newName, true));
			}
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.DeleteModule(module);
		}

		/// <summary>
		/// Resulting order: add/import and rename with export (editable only), usage searches,
		/// paste/delete (editable only), version control, then overview-page generation (editable
		/// only).
		/// </summary>
		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			var editable = module.IsEditable;
			if (editable)
			{
				CollectAddAndImportItems(items);
				ContextMenuGenerator.EnsureSeparator(items);
				items.Add(new ActionMenuItemModel("Rename…", Rename, keys: Keys.F2, enabled: true));
				ContextMenuGenerator.EnsureSeparator(items);
				items.AddRange(explorerOperations.GetExportMenuItems(module));
			}

			ContextMenuGenerator.EnsureSeparator(items);
			items.Add(new ActionMenuItemModel(
				"Find usages of this module", () => explorerOperations.UsageFinder.FindUsages(module),
				enabled: true));
			// The external-usages search is offered only for editable modules; the plain usage
			// search is always present.
			if (editable)
			{
				items.Add(new ActionMenuItemModel(
					"Find usages of other user modules by this module",
					() => explorerOperations.UsageFinder.FindExternalUsages(module), enabled: true));
			}

			if (editable)
			{
				ContextMenuGenerator.EnsureSeparator(items);
				CollectPasteAndDeleteItems(items);
			}
			CollectVersionControlContextMenu(items);

			if (editable)
			{
				ContextMenuGenerator.EnsureSeparator(items);
				items.Add(new ActionMenuItemModel(
					"Generate overview pages…", () => explorerOperations.GenerateOverviewPages(module),
					keys: Keys.None, enabled: true));
			}
		}

		public override bool CanDelete()
		{
			return module.IsEditable;
		}
	}
}
