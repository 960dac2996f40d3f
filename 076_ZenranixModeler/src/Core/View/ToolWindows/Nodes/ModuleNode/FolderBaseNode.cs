/*
 * Base class for explorer nodes that stand for a folder. It keeps the IFolder it was built with
 * and uses it as the drop target and as the container for menu commands. Subclasses call the
 * Collect helpers to append add, import, paste and delete entries to a menu list, in the order
 * they choose. GetAddItems turns the grouped add-document items from explorerOperations into
 * entries: the first group becomes top-level "Add …" entries, and the other groups go into an "Add
 * other" submenu under separator headings.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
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
	public abstract class FolderBaseNode : ProjectExplorerNode
	{
		private readonly IFolder folderBase;

		protected FolderBaseNode(IExplorerOperations explorerOperations, IFolder folderBase, string label, Image icon, bool isDraggable, IList<IProjectExplorerNode> children, ProjectExplorerTreeInfo info, string postLabel = "", bool postLabelTransparent = false, bool allowPreIcon = true, Image postIcon = null)
			: base(explorerOperations, folderBase, label, icon, isDraggable: isDraggable, children, info, postLabel, postLabelTransparent, allowPreIcon, postIcon)
		{
			this.folderBase = folderBase;
		}

		protected void CollectAddAndImportItems(IList<MenuItemModel> items)
		{
			// Add entries come first, then a separator, then the import entry. The separator is
			// added even when GetAddItems yields only the folder and "Add other" entries.
			items.AddRange(GetAddItems(folderBase));
			items.Add(new SeparatorMenuItemModel());
			items.Add(new ActionMenuItemModel("Import document from file…", delegate
			{
				explorerOperations.SelectAndImportDocument(folderBase);
			}));
		}

		protected void CollectPaste(IList<MenuItemModel> items)
		{
			items.Add(new ActionMenuItemModel("Paste", delegate
			{
				// The enabled state comes from CanHandleEditAction when the menu is built, not
				// when the entry is clicked.
				explorerOperations.ProjectExplorerManager.HandleEditAction(Zenranix.Modeler.Utility.EditAction.Paste);
			}, null, Eto.Forms.Keys.Control | Eto.Forms.Keys.V, explorerOperations.ProjectExplorerManager.CanHandleEditAction(Zenranix.Modeler.Utility.EditAction.Paste)));
		}

		protected void CollectDelete(IList<MenuItemModel> items)
		{
			items.Add(new ActionMenuItemModel("Delete", delegate
			{
				// The manager's current selection is passed in, and the override decides whether
				// to use it.
				Delete(explorerOperations.ProjectExplorerManager.SelectedNamedDocuments);
			}, null, Eto.Forms.Keys.Delete, CanDelete()));
		}

		private IEnumerable<MenuItemModel> GetAddItems(IFolder container)
		{
			// Each tuple pairs a group heading with its items. With no groups, the result is only
			// the folder entry and an empty "Add other" submenu.
			IReadOnlyList<(string, IReadOnlyList<AddDocumentItem>)> addDocumentItems = explorerOperations.GetAddDocumentItems();
			bool hasAddDocumentItems = addDocumentItems.Any();
			if (hasAddDocumentItems)
			{
				foreach (AddDocumentItem item in addDocumentItems.First().Item2)
				{
					// Only the first letter is lowercased to fit the pattern, so an item named
					// "Diagram" gives "Add diagram…".
					yield return new ActionMenuItemModel(Localizations.I18n("Add {0}…", StringUtil.LowerCaseFirst(item.Name)), delegate
					{
						// The container is captured when the menu is built, and the created result
						// reaches AddDocument through Do.
						item.CreateDocument(container).Do(delegate(INamedDocument d)
						{
							explorerOperations.AddDocument(container, d);
						});
					}, item.Icon);
				}
			}
			yield return new ActionMenuItemModel("Add folder…", delegate
			{
				explorerOperations.AddFolder(container);
			}, EtoIcons.Folder);
			// This method is an iterator, so none of this runs until the caller enumerates it
			// (AddRange does). The later groups are gathered into a list first because the submenu
			// takes its full contents at construction.
			List<MenuItemModel> list = new List<MenuItemModel>();
			if (hasAddDocumentItems)
			{
				foreach ((string, IReadOnlyList<AddDocumentItem>) group in addDocumentItems.Skip(1))
				{
					list.Add(new SeparatorMenuItemModel(Localizations.NotI18n(group.Item1)));
					foreach (AddDocumentItem item in group.Item2)
					{
						list.Add(new ActionMenuItemModel(item.Name, delegate
						{
							item.CreateDocument(container).Do(delegate(INamedDocument d)
							{
								explorerOperations.AddDocument(container, d);
							});
						}, item.Icon));
					}
				}
			}
			// The submenu is yielded even when there are no later groups, in which case it is
			// empty.
			yield return new SubMenuItemModel("Add other", list);
		}

		/// <summary>
		/// Dropping onto this node targets the wrapped folder.
		/// </summary>
		public override IFolder GetDropTarget()
		{
			return folderBase;
		}
	}
}
