/*
 * Represents a single named document in the project explorer and builds its context menu from the
 * current explorer selection. The menu is built from a snapshot of the selected documents, and
 * each action closure uses that snapshot, so the actions work on the whole selection rather than
 * only this node. Renaming, duplicating, moving, deleting, copying, export and exclusion toggling
 * are passed on to IExplorerOperations. The editing actions appear only when the document's module
 * is editable.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	/// <summary>A project explorer node that contains an <see cref="INamedDocument" />.</summary>
	public class NamedDocumentNode : DocumentNode, INamedDocumentNode
	{
		/// <summary>
		/// The public constructor is used for leaf documents and passes null in place of a children
		/// list; the protected one lets subclasses supply children.
		/// </summary>
		public NamedDocumentNode(
			IExplorerOperations explorerOperations, INamedDocument namedDocument, ProjectExplorerTreeInfo info) :
			base(
				explorerOperations, namedDocument, namedDocument.Name, GetIsDraggable(namedDocument),
				info, null)
		{
			NamedDocument = namedDocument;
			// Excluded is copied from the document when the node is built, so it reflects the flag
			// at that moment.
			Excluded = namedDocument.Excluded;
		}

		protected NamedDocumentNode(
			IExplorerOperations explorerOperations, INamedDocument namedDocument,
			IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info) :
			base(
				explorerOperations, namedDocument, namedDocument.Name, GetIsDraggable(namedDocument),
				children, info)
		{
			NamedDocument = namedDocument;
			Excluded = namedDocument.Excluded;
		}

		[NotNull]
		protected INamedDocument NamedDocument { get; }

		/// <summary>
		/// Unlike FolderNode, this check does not depend on the tree view; only membership in the
		/// project's system module blocks dragging.
		/// </summary>
		private static bool GetIsDraggable(INamedDocument document)
		{
			return document.GetModule() != document.GetProject().MySystemModule;
		}

		public override void Rename()
		{
			// The base Rename runs first in every case; the dialog is shown afterwards only for an
			// editable module.
			base.Rename();
			if (NamedDocument.GetModule().IsEditable)
			{
				ShowRenameDialog(NamedDocument, NamedDocument.RenameTabbedDocument);
			}
		}

		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			CollectNamedDocumentContextMenu(items);
			CollectVersionControlContextMenu(items);
		}

		/// <summary>
		/// The selection is read once here, so the actions use the selection as it was when the
		/// menu opened.
		/// </summary>
		protected virtual void CollectNamedDocumentContextMenu(IList<MenuItemModel> items)
		{
			var selectedDocumentList = explorerOperations.ProjectExplorerManager
				.SelectedNamedDocuments.ToList();
			var multipleDocumentsSelected = explorerOperations
				.ProjectExplorerManager.MultipleDocumentsSelected;

			CollectDocumentContextMenuItems(items);

			if (NamedDocument.GetModule().IsEditable)
			{
				ContextMenuGenerator.EnsureSeparator(items);
				items.Add(new ActionMenuItemModel(
					"Rename…", Rename, keys: Keys.F2, enabled: !multipleDocumentsSelected));
				items.Add(new ActionMenuItemModel(
					"Duplicate", () => Duplicate(selectedDocumentList), enabled: true));
				items.Add(new ActionMenuItemModel(
					"Move…", () => Move(selectedDocumentList), enabled: true));
				items.Add(new ActionMenuItemModel(
					"Delete", () => Delete(selectedDocumentList), keys: Keys.Delete,
					enabled: CanDelete()));
				items.Add(new ActionMenuItemModel(
					"Copy", () => Copy(selectedDocumentList), keys: Keys.C | Keys.Control,
					enabled: true));
				items.Add(new SeparatorMenuItemModel());

				CollectIncludeExcludeMenuItems(selectedDocumentList, items);
				items.Add(new SeparatorMenuItemModel());
				items.Add(
					new ActionMenuItemModel(
						"Export document to file…", () => explorerOperations.
							ExportDocument(NamedDocument), enabled: !multipleDocumentsSelected));
			}

			items.Add(new SeparatorMenuItemModel());
			// Find usages is always added, but is disabled for a multi-document selection.
			items.Add(new ActionMenuItemModel(
				"Find usages", () => explorerOperations.UsageFinder.FindUsages(NamedDocument),
				Keys.F | Keys.Control | Keys.Alt, !multipleDocumentsSelected));
		}

		private void CollectIncludeExcludeMenuItems
			(IEnumerable<INamedDocument> selectedDocuments, IList<MenuItemModel> items)
		{
			// Splits the selection by the Excluded flag: excluded documents become candidates for
			// inclusion and the rest for exclusion. With a selection of A (excluded), B and C, the
			// menu offers Include for [A] and Exclude for [B, C].
			var (documentsToBeInluded, documentsToBeExcluded) =
				selectedDocuments.WhereWithRemainder(n => n.Excluded);

			// Each subset is copied into a list so that its menu action toggles exactly the
			// documents shown when the menu was built.
			var documentsToBeIncludedList = documentsToBeInluded.ToList();
			if (documentsToBeIncludedList.Any())
			{
				items.Add(
					new ActionMenuItemModel(
						"Include in project", () => ToggleExclusions(documentsToBeIncludedList),
						enabled: true));
			}

			var documentsToBeExcludedList = documentsToBeExcluded.ToList();
			if (documentsToBeExcludedList.Any())
			{
				items.Add(
					new ActionMenuItemModel(
						"Exclude from project", () => ToggleExclusions(documentsToBeExcludedList),
						enabled: true));
			}
		}

		private void Move(IEnumerable<INamedDocument> selectedDocuments)
		{
			var destination = explorerOperations.SelectFolder(NamedDocument.GetProject());
			if (destination == null) return;

			explorerOperations.MoveDocuments(selectedDocuments, destination);
		}

		/// <summary>
		/// One selected document is duplicated and opened; several are duplicated without opening.
		/// In the single case this node's own document is used, and both cases place copies in this
		/// node's container.
		/// </summary>
		private void Duplicate(IEnumerable<INamedDocument> selectedDocuments)
		{
			var documents = selectedDocuments.ToList();
			if (documents.Count == 1)
			{
				explorerOperations.DuplicateDocumentAndOpen(NamedDocument, NamedDocument.Container);
			}
			else
			{
				explorerOperations.DuplicateDocuments(documents, NamedDocument.Container);
			}
		}

		/// <summary>
		/// Items dropped onto a document go into the folder that holds it.
		/// </summary>
		public override IFolder GetDropTarget()
		{
			return NamedDocument.Container;
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.DeleteDocuments(selectedDocuments);
		}

		public override bool CanDelete()
		{
			return NamedDocument.GetModule().IsEditable;
		}

		private void ToggleExclusions(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.ToggleExclusions(selectedDocuments);
		}

		private void Copy(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.CopyDocuments(selectedDocuments);
		}
	}
}
