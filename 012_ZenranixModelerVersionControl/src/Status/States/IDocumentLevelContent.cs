/*
 * Contract for a document-level status view: it exposes its panel and storage unit, reports row
 * activation and selection changes to subscribers, lets callers read or set the selection, and
 * supports reloading, filtering and a context menu.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Storage;

#nullable enable


namespace Zenranix.Modeler.VersionControl.Status.States {
    internal interface IDocumentLevelContent{
        /// <summary>
        /// Note: Panel not IView as Panel is the last winning child
        /// </summary>
        Panel Panel { get; }
        IStorageUnit Unit { get; }
        void SubscribeForActivateRow(Action<DocumentStatusItem> subscription);
        void SubscribeForSelectionChanged(Action<IEnumerable<DocumentStatusItem>> subscription);
        DocumentStatusItem? GetSelectedItem();
        IList<DocumentStatusItem> GetSelectedItems();
        void ReloadObjects();
        /// <summary>
        /// The parameter is marked CanBeNull, so callers may pass null here.
        /// </summary>
        void SetFilter([CanBeNull] Func<DocumentStatusItem, bool> _filter);
        void SelectItem(DocumentStatusItem item, bool selectFirstWhenNull = false);
        bool HasItems {get;}
        void SetContextMenu(IList<ButtonDefinition> commands);
    }
}
