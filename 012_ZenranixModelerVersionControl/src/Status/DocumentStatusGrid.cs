/*
 * Grid of DocumentStatusItem tied to one storage unit, exposed to other code through
 * IDocumentLevelContent. The object sequence is captured in a lambda, so a reload enumerates the
 * same sequence again. The explicit interface members simply forward to the base grid.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Status.States;

#nullable enable

namespace Zenranix.Modeler.VersionControl.Status {
    internal class DocumentStatusGrid:Grid<DocumentStatusItem>, IDocumentLevelContent {
        public DocumentStatusGrid(IEnumerable<DocumentStatusItem> objects,IStorageUnit unit, Action<IEtoGridConfig<DocumentStatusItem>> initGrid) : base(() => objects, initGrid) {
            Unit = unit;
        }

        public IStorageUnit Unit { get; }

        public Eto.Forms.Panel Panel => this;

        /// <summary>
        /// Each call adds one more handler and nothing removes it, so subscribing twice runs the
        /// callback twice for each activated row.
        /// </summary>
        public void SubscribeForActivateRow(Action<DocumentStatusItem> subscription) {
            ActivateRow+=(sender, item) => {
                subscription(item);
            };
        }

        /// <summary>
        /// Forwards the selected items of each SelectionChanged event. Like the row handler, it
        /// adds another handler on every call.
        /// </summary>
        public void SubscribeForSelectionChanged(Action<IEnumerable<DocumentStatusItem>> subscription) {
           SelectionChanged += (sender, items) => {
               subscription(items);
           };
        }

        DocumentStatusItem IDocumentLevelContent.GetSelectedItem() => base.GetSelectedItem();
        IList<DocumentStatusItem> IDocumentLevelContent.GetSelectedItems() => base.GetSelectedItems();
        /// <summary>
        /// Re-runs the captured getter, so a lazy query passed as objects is evaluated again.
        /// </summary>
        void IDocumentLevelContent.ReloadObjects() {
           base.ReloadObjects();
        }
        void IDocumentLevelContent.SetFilter(Func<DocumentStatusItem, bool> _filter) {
            base.SetFilter(_filter);
        }
        void IDocumentLevelContent.SelectItem(DocumentStatusItem item, bool selectFirstWhenNull) { 
            base.SelectItem(item,selectFirstWhenNull);
        }
        bool IDocumentLevelContent.HasItems => HasItems;
        void IDocumentLevelContent.SetContextMenu(IList<ButtonDefinition> commands) => base.SetContextMenu(commands);
    }

   
}
