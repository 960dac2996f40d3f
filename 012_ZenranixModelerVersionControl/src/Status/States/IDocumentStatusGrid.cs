/*
 * A status grid over one storage unit's document items, shown as a panel. It offers subscriptions
 * for row activation and selection changes, selection queries, reloading, filtering and a
 * replaceable context menu.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Storage;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal interface IDocumentStatusGrid
    {
        Panel Panel { get; }
        IStorageUnit Unit { get; }

        void SubscribeForActivateRow(Action<DocumentStatusItem> subscription);

        void SubscribeForSelectionChanged(Action<IEnumerable<DocumentStatusItem>> subscription);

        DocumentStatusItem GetSelectedItem();

        IEnumerable<DocumentStatusItem> GetSelectedItems();

        void ReloadObjects();

        /// <summary>
        /// The CanBeNull attribute marks null as an accepted filter value.
        /// </summary>
        void SetFilter([CanBeNull] Func<DocumentStatusItem, bool> _filter);
        void SelectItem(DocumentStatusItem item, bool selectFirstWhenNull = false);

        bool HasItems { get; }
        void UpdateContextMenu(IReadOnlyCollection<MenuItemModel> menuItemModels);
    }
}
