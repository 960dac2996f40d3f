/*
 * Shows one document as a node in the project explorer tree. Activating the node opens the
 * document for editing, while renaming and deleting are refused. The context menu is built in a
 * fixed order: an Open entry, then the version-control entries, and finally the whole list is
 * passed to a dynamic menu provider whose result replaces it. AddDocumentItem pairs a display name
 * and icon with a factory that creates a named document inside a given folder.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Rest;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl;
using IDynamicContextMenu = Zenranix.Modeler.Core.IDynamicContextMenu;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    /// <summary>
    /// The factory receives the target folder and returns an Option, so a choice can end up
    /// creating no document at all.
    /// </summary>
    public class AddDocumentItem
    {
        public AddDocumentItem(string name, Image icon, Func<IFolder, Option<INamedDocument>> createDocument)
        {
            Name = name;
            Icon = icon;
            CreateDocument = createDocument;
        }

        public string Name { get; }
        public Image Icon { get; }
        public Func<IFolder, Option<INamedDocument>> CreateDocument { get; }
    }

    public class DocumentNode : ProjectExplorerNode, IDynamicContextMenu
    {
        private readonly Core.IDynamicContextMenuProvider dynamicContextMenuProvider;
        private readonly IDocument document;

        public IDocument Document => document;

        /// <summary>
        /// Protected, so outside code creates nodes through NewSingleton or a subclass. A null icon
        /// falls back to the document's icon from explorerOperations, and each node starts with a
        /// new empty child list.
        /// </summary>
        protected DocumentNode(IExplorerOperations explorerOperations, Core.IDynamicContextMenuProvider dynamicContextMenuProvider, IDocument document,
            string label, bool isDraggable, ProjectExplorerTreeInfo info, Image icon = null,
            Image postIcon = null, bool isSorted = false, bool expandCollapseOnActivate = true)
            : base(explorerOperations, document, label, icon ?? explorerOperations.GetEtoIcon(document),
            isDraggable, ListUtil.New<IProjectExplorerNode>(), info, isSorted: isSorted,
            postIcon: postIcon, expandCollapseOnActivate: expandCollapseOnActivate)
        {
            this.dynamicContextMenuProvider = dynamicContextMenuProvider;
            this.document = document;
        }

        public static DocumentNode NewSingleton(IExplorerOperations explorerOperations,
            Core.IDynamicContextMenuProvider dynamicContextMenuProvider, IDocument document,
            ProjectExplorerTreeInfo info,
            Image postIcon = null, bool isSorted = false, bool expandCollapseOnActivate = true)
        {
            // The label is the document's type description rather than a name, and the node is
            // made non-draggable.
            var label = Description.Type(document);
            return new DocumentNode(explorerOperations, dynamicContextMenuProvider, document, label, false, info,
                postIcon: postIcon, isSorted: isSorted, expandCollapseOnActivate: expandCollapseOnActivate);
        }

        /// <summary>
        /// Node identity follows the document, so two nodes for the same document share an Id.
        /// </summary>
        public override Guid Id => document.ID;

        public override void ActivateNode()
        {
            base.ActivateNode();
            document.Edit();
        }

        public override void Rename()
        {
            return; // do not allow renaming
        }

        /// <summary>
        /// The dynamic provider is called last so it receives, and may rearrange or drop, every
        /// entry added before it.
        /// </summary>
        public override void CollectContextMenuItems(IList<MenuItemModel> items)
        {
            CollectDocumentContextMenuItems(items);
            CollectVersionControlContextMenu(items);
            AddDynamicContextMenusToContextMenus(items);
        }

        protected void CollectDocumentContextMenuItems(IList<MenuItemModel> items)
        {
            // allow opening documents
            items.Add(new ActionMenuItemModel("Open", () =>
            {
                // Opens every document selected in the explorer, not only this node's; ToList
                // gives the List that ForEach needs and fixes the set before any Edit runs.
                explorerOperations.ProjectExplorerManager.SelectedDocuments.ToList().ForEach(doc => doc.Edit());
            }));
        }

        public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
        {
            return; // do not allow deletion
        }

        public override bool CanDelete()
        {
            return false;
        }

        public IList<MenuItemModel> GetDynamicContextMenus(IList<MenuItemModel> currentMenus)
        {
            // Nodes made without a provider (the three-argument NamedDocumentNode) keep their menus (a copy:
            // the caller clears the list before adding the result).
            return dynamicContextMenuProvider?.GetAllMenusIncludingContextMenus(Unit, currentMenus) ?? new List<MenuItemModel>(currentMenus);
        }

        protected void AddDynamicContextMenusToContextMenus(IList<MenuItemModel> currentMenus)
        {
            var dynamicContextMenus = GetDynamicContextMenus(currentMenus);
            // The result is read before clearing, so the provider still sees the old entries; the
            // list is then refilled in the provider's order.
            currentMenus.Clear();
            currentMenus.AddRange(dynamicContextMenus);
        }
    }
}
