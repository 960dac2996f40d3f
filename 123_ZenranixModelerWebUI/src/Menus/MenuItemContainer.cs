using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Menus
{
    /// <summary>
    /// A stored owner of menu items under a container of type TContainer: the base of the old
    /// navigation's menu bar and navigation tree (the new menus hold a MenuItemCollection).
    /// </summary>
    public abstract class MenuItemContainer<TContainer> : DocumentObject<TContainer>, IMenuItemContainer where TContainer : class, IDocumentObject
    {
        private readonly UndoAwareList<MenuItem> items;

        protected MenuItemContainer(TContainer container) : base(container)
        {
            items = new UndoAwareList<MenuItem>(this);
        }

        [ModelProperty("Items", RetentionType.Owned)]
        public IList<MenuItem> Items => items;

        public void AddItem(MenuItem item) => AddItem(item, items.Count);

        public void AddItem(MenuItem item, int index)
        {
            items.Insert(index, item);
            item.Container = this;
        }

        public void DeleteItem(MenuItem item) => items.Remove(item);
    }
}
