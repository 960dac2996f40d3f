/*
 * Base for project explorer nodes backed by an IFolder: it builds their child nodes and their
 * context-menu entries. AddFolderBaseChildren puts subfolders first, sorted by name, then
 * documents sorted by name; documents are left out when the tree is built for the new-document
 * dialog. The menu helpers collect add, import, paste and delete entries, and each entry calls
 * back into IExplorerOperations with this node's folder. The same folder is what GetDropTarget
 * returns, so drops land in it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    internal abstract class FolderBaseNode : ProjectExplorerNode
    {
        private readonly IFolder folderBase;

        protected FolderBaseNode(IExplorerOperations explorerOperations, IFolder folderBase, string label, System.Drawing.Image icon, bool isDraggable, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info, Eto.Drawing.Image etoIcon, bool allowPreIcon = true)
            : base(explorerOperations, folderBase, label, icon, isDraggable, children, info, etoIcon, allowPreIcon)
        {
            this.folderBase = folderBase;
        }

        protected static void AddFolderBaseChildren(IExplorerOperations explorerOperations, IFolder folderBase, List<ProjectExplorerNode> children, ProjectExplorerTreeInfo info)
        {
            children.AddRange(folderBase.Folders.OrderBy(f => f.Name).Select(f => (ProjectExplorerNode)FolderNode.New(explorerOperations, f, info)));
            if (info.ForNewDocumentDialog) { return; }
            // Each document node is made by the view that the registry holds for that document's
            // type.
            var documents = folderBase.GetDocuments(false, true).OrderBy(f => f.Name).Select(d => DocumentTypeRegistry.Instance.GetView(d).CreateDocumentNode(explorerOperations, d, info));
            children.AddRange(documents);
        }

        protected void CollectAddAndImportItems(IList<MenuItemModel> items)
        {
            items.AddRange(GetAddItems(folderBase));
            // The separator has an empty label and only divides the add entries from the import
            // entry.
            items.Add(new SeparatorMenuItemModel(""));
            items.Add(new ActionMenuItemModel("Import document from file…", () => explorerOperations.SelectAndImportDocument(folderBase)));
        }

        protected void CollectPasteAndDeleteItems(IList<MenuItemModel> items)
        {
            // Whether Paste is enabled is read once, when the menu is built. Delete acts on the
            // manager's current selection of named documents, not on this node.
            items.Add(new ActionMenuItemModel("Paste", () => explorerOperations.ProjectExplorerManager.HandleEditAction(Zenranix.Modeler.Utility.EditAction.Paste), null, null, Keys.V | Keys.Control, explorerOperations.ProjectExplorerManager.CanHandleEditAction(Zenranix.Modeler.Utility.EditAction.Paste)));
            items.Add(new ActionMenuItemModel("Delete", () => Delete(explorerOperations.ProjectExplorerManager.SelectedNamedDocuments), null, null, Keys.Delete, CanDelete()));
        }

        /// <summary>
        /// Runs lazily, so the items are built when AddRange enumerates them. Common-category types
        /// come first as "Add …" entries with a lower-case first letter; for a type named Page that
        /// gives "Add page…". Then comes "Add folder…", and every other category goes into an "Add
        /// other" submenu, each category under a separator bearing its name.
        /// </summary>
        private IEnumerable<MenuItemModel> GetAddItems(IFolder container)
        {
            var categorizedItems = DocumentTypeRegistry.Instance.GetAllCategorized();
            var commonCategoryItems = categorizedItems[DocumentTypeRegistry.CommonCategory];
            foreach (var item in commonCategoryItems)
            {
                // A type implementing IUseCustomExplorerName is shown by its custom name instead
                // of its type name.
                var name = (item as IUseCustomExplorerName) is IUseCustomExplorerName customName ? customName.CustomName.LowerCaseFirst() : item.Name.LowerCaseFirst();
                yield return new ActionMenuItemModel("Add " + name + "…", () => explorerOperations.AddDocument(container, item), item.EtoIcon, item.Icon);
            }
            yield return new ActionMenuItemModel("Add folder…", () => explorerOperations.AddFolder(container), ImageRegistry.GetEto(typeof(Folder)), ImageRegistry.Get(typeof(Folder)));
            var nonCommonCategories = categorizedItems.Keys.Where(c => c != DocumentTypeRegistry.CommonCategory);
            var otherItems = new List<MenuItemModel>();
            foreach (var category in nonCommonCategories)
            {
                otherItems.Add(new SeparatorMenuItemModel(category.Name));
                foreach (var item in categorizedItems[category])
                {
                    var name = (item as IUseCustomExplorerName) is IUseCustomExplorerName customName ? customName.CustomName : item.Name;
                    otherItems.Add(new ActionMenuItemModel(name, () => explorerOperations.AddDocument(container, item), item.EtoIcon, item.Icon));
                }
            }
            // The submenu is emitted even when there is no other category.
            yield return new SubMenuItemModel("Add other", otherItems);
        }

        public override IFolder GetDropTarget()
        {
            return folderBase;
        }
    }
}
