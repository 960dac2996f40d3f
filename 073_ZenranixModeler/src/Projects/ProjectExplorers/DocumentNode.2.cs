/*
 * Represents one document as a node in the project explorer tree, resolving its icons through the
 * explorer operations and dimming the icon of excluded named documents. Activating the node opens
 * the document for editing, and its context menu offers an Open action plus version-control
 * entries; renaming does nothing and deletion is disabled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public class DocumentNode : ProjectExplorerNode
    {
        /// <summary>
        /// Leaf constructor: starts with an empty child list and uses the given icon when supplied,
        /// otherwise the computed one.
        /// </summary>
        protected DocumentNode(IExplorerOperations explorerOperations, IDocument document, string label, bool isDraggable, ProjectExplorerTreeInfo info, Image icon = null) :
            base(explorerOperations, document, label, icon ?? GetIcon(document, explorerOperations), isDraggable, ListUtil.New<ProjectExplorerNode>(), info, GetEtoIcon(document, explorerOperations))
        {
            Document = document;
        }

        /// <summary>
        /// Takes an existing child list and always computes the icon.
        /// </summary>
        protected DocumentNode(IExplorerOperations explorerOperations, IDocument document, string label, bool isDraggable, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info) :
            base(explorerOperations, document, label, GetIcon(document, explorerOperations), isDraggable, children, info, GetEtoIcon(document, explorerOperations))
        {
            Document = document;
        }

        public IDocument Document { get; }

        public static DocumentNode NewNonNamed(IExplorerOperations explorerOperations, IDocument document, ProjectExplorerTreeInfo info, string caption = null)
        {
            // Without a caption, the label is the document's type description in title case; nodes
            // made here are never draggable.
            caption = caption ?? Description.Type(document).TitleCase();
            return new DocumentNode(explorerOperations, document, caption, isDraggable: false, info: info, icon: null);
        }

        public override void NodeActivated()
        {
            base.NodeActivated();
            Document.Edit(default(FocusInfo));
        }

        private static Eto.Drawing.Image GetEtoIcon(IStorageUnit unit, IExplorerOperations explorerOperations)
        {
            return explorerOperations.GetEtoIcon(unit);
        }

        private static Image GetIcon(IStorageUnit unit, IExplorerOperations explorerOperations)
        {
            var icon = explorerOperations.GetIcon(unit);
            // Excluded is checked only on NamedDocument units; those icons are made 50%
            // transparent.
            if (unit is NamedDocument namedDocument && namedDocument.Excluded)
            {
                icon = icon.Transparent(amount: .5f);
            }
            return icon;
        }

        public override void Rename()
        {
        }

        public override void CollectContextMenuItems(IList<MenuItemModel> items)
        {
            CollectDocumentContextMenuItems(items);
            CollectVersionControlContextMenu(items);
        }

        protected void CollectDocumentContextMenuItems(IList<MenuItemModel> items)
        {
            // Opens every document currently selected in the explorer, not just this node's, and
            // is marked as the default item.
            items.Add(new ActionMenuItemModel("Open", () => explorerOperations.ProjectExplorerManager.SelectedDocuments.ToList().ForEach(doc => doc.Edit(default(FocusInfo))), isDefault: true));
        }

        /// <summary>
        /// Deletion is a no-op and CanDelete reports false, so this node type offers no delete.
        /// </summary>
        public override void Delete(IEnumerable<INamedDocument> selectedDocuments) { }

        public override bool CanDelete() => false;
    }
}
