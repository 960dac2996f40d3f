/*
 * Explorer node for a concrete folder, created through New, which builds the whole subtree at once
 * by calling GetChildNodes. The editing entries (add, import, rename, move, copy, paste, delete)
 * are offered only when the folder's module type is Source. For any other module type, the menu
 * has only version-control entries, and Rename does nothing. Every actual change is delegated to
 * explorerOperations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.ToolWindows.Nodes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using EtoIcons = Zenranix.Modeler.Theming.EtoIcons;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
	public class FolderNode : FolderBaseNode
	{
		private readonly IConcreteFolder folder;

		/// <summary>
		/// A node's identity is its folder's ID.
		/// </summary>
		public override Guid Id => folder.ID;

		public static FolderNode New(IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider, IConcreteFolder folder, ProjectExplorerTreeInfo info)
		{
			// ToList forces the recursion now, because each child folder's New calls GetChildNodes
			// in turn.
			List<IProjectExplorerNode> childNodes = folder.GetChildNodes(explorerOperations, dynamicContextMenuProvider, info).ToList();
			return new FolderNode(explorerOperations, folder, folder.Name, GetIsDraggable(info, folder), childNodes, info);
		}

		internal static bool GetIsDraggable(ProjectExplorerTreeInfo info, IFolder folder)
		{
			// Both conditions must hold, so a Source folder in a tree where ForProjectExplorer is
			// false cannot be dragged.
			return info.ForProjectExplorer && folder.GetModule().Type == ModuleType.Source;
		}

		private FolderNode(IExplorerOperations explorerOperations, IConcreteFolder folder, string label, bool isDraggable, IList<IProjectExplorerNode> children, ProjectExplorerTreeInfo info)
			: base(explorerOperations, folder, label, EtoIcons.Folder, isDraggable, children, info)
		{
			this.folder = folder;
		}

		public override void Rename()
		{
			if (folder.GetModule().Type == ModuleType.Source)
			{
				ShowRenameDialog(folder, (string newName) => explorerOperations.RenameFolder(folder, newName));
			}
		}

		/// <summary>
		/// The selection is ignored; this always deletes the node's own folder.
		/// </summary>
		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.DeleteFolder(folder);
		}

		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			if (folder.GetModule().Type == ModuleType.Source)
			{
				CollectAddAndImportItems(items);
				items.EnsureSeparator();
				items.Add(new ActionMenuItemModel("Rename…", Rename, null, Eto.Forms.Keys.F2));
				items.Add(new ActionMenuItemModel("Move…", Move, null, Eto.Forms.Keys.None));
				items.Add(new ActionMenuItemModel("Copy", Copy, null, Eto.Forms.Keys.Control | Eto.Forms.Keys.C));
				items.EnsureSeparator();
				CollectPaste(items);
				CollectDelete(items);
			}
			// Version-control entries are added whatever the module type.
			CollectVersionControlContextMenu(items);
		}

		private void Move()
		{
			// The local variable shadows the field. The choice is limited to this folder's
			// project, and a null result ends the move with no change.
			IFolder folder = explorerOperations.SelectFolder(this.folder.GetProject());
			if (folder == null)
			{
				return;
			}
			// If Contains reports the target as lying within this folder, the move is refused with
			// an info message instead.
			if (this.folder.Contains(folder))
			{
				DialogsServiceLocator.ObsoleteInstance.Info("A folder cannot be moved inside itself.");
			}
			else
			{
				explorerOperations.MoveFolder(this.folder, folder);
			}
		}

		private void Copy()
		{
			explorerOperations.CopyFolder(folder);
		}

		public override bool CanDelete()
		{
			// Only folders in a Source module can be deleted.
			return folder.GetModule().Type == ModuleType.Source;
		}

		public IConcreteFolder GetConcreteFolder()
		{
			return folder;
		}
	}
}
