/*
 * Base tree nodes for catalog search results. The non-generic base passes display options on to
 * Node and requires subclasses to implement OpenUrl. The generic layer keeps the wrapped catalog
 * object and a URL opener, and asks subclasses for a documentation link. It offers a "Get more
 * information..." menu item, and opens the link, only when that link is not null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Controls.Tree;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Integration
{
    public abstract class CatalogSearchResultNode<T>: CatalogSearchResultNode
    {
        private readonly IUrlOpener urlOpener;
        private readonly T entityObject;
        
        /// <summary>
        /// Always passes isSorted as true and no pre-icon to the base node.
        /// </summary>
        protected CatalogSearchResultNode(T obj, string name, IUrlOpener urlOpener, Image icon = null, bool isDraggable = false, bool isHeader = false, Eto.Drawing.Image etoIcon = null)
        : base(obj, name, icon, isDraggable, true, null, isHeader, etoIcon)
        {
            entityObject = obj;
            this.urlOpener = urlOpener;
        }
        
        /// <summary>
        /// Adds nothing when there is no documentation link, so such nodes contribute no menu
        /// items.
        /// </summary>
        public override void CollectContextMenuItems(IList<MenuItemModel> items)
        {
            if (GetDocumentationLink(entityObject) != null)
            {
                items.Add(new ActionMenuItemModel("Get more information...", OpenUrl));
            }
        }
        
        /// <summary>
        /// Does nothing when the link is null. The link is computed once more when it is opened.
        /// </summary>
        public override void OpenUrl()
        {
            if (GetDocumentationLink(entityObject) != null)
            {
                urlOpener.OpenUrl(GetDocumentationLink(entityObject));
            }
        }
        
        protected abstract string GetDocumentationLink(T entityObject);
    }
    
    public abstract class CatalogSearchResultNode : Node
    {
        protected CatalogSearchResultNode(object element, string label, Image icon, bool isDraggable = false, bool isSorted = true, Image preIcon = null, bool isHeader = false, Eto.Drawing.Image etoIcon = null, Eto.Drawing.Image etoPreIcon = null)
            : base(element, label, icon, isDraggable, isSorted, preIcon, isHeader, etoIcon, etoPreIcon)
        {
        }

        public abstract void OpenUrl();
    }
}
