/*
 * Shows conflict rows in a grid and exposes them through IDocumentLevelContent. Each row's
 * optional ModificationRow is unwrapped with ValueOrDefault before it reaches callbacks, selection
 * queries or item matching, so callers only ever see DocumentStatusItem values. Header rows carry
 * no item, so callers get whatever ValueOrDefault yields for an empty option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status.States;

namespace Zenranix.Modeler.VersionControl.Status
{
    class ConflictsGrid : Grid<ConflictGroupRow>, IDocumentLevelContent
    {
        /// <summary>
        /// The row source passed to the base class always returns this same list instance.
        /// Reloading therefore re-reads that list and only shows changes made to it.
        /// </summary>
        public ConflictsGrid(
            IReadOnlyList<ConflictGroupRow> objects,
            IStorageUnit unit,
            Action<IEtoGridConfig<ConflictGroupRow>> initGrid) : base(() => objects, initGrid)
        {
            Unit = unit;
        }

        /// <summary>
        /// The grid itself is the panel that hosts the content.
        /// </summary>
        public Eto.Forms.Panel Panel => this;
        public IStorageUnit Unit { get; }

        void IDocumentLevelContent.SubscribeForActivateRow(Action<DocumentStatusItem> subscription)
        {
            ActivateRow += (sender, row) => subscription(row.Item.ValueOrDefault());
        }

        void IDocumentLevelContent.SubscribeForSelectionChanged(Action<IEnumerable<DocumentStatusItem>> subscription)
        {
            SelectionChanged += (sender, rows) => subscription(rows.Select(r => r.Item.ValueOrDefault()));
        }

        DocumentStatusItem IDocumentLevelContent.GetSelectedItem()
        {
            return GetSelectedItem().Item.ValueOrDefault();
        }

        IList<DocumentStatusItem> IDocumentLevelContent.GetSelectedItems()
        {
            // SelectNotNull runs on the unwrapped items before the cast to DocumentStatusItem.
            return GetSelectedItems().SelectNotNull(x => x.Item.ValueOrDefault()).Cast<DocumentStatusItem>().ToList();
        }

        void IDocumentLevelContent.SetFilter(Func<DocumentStatusItem, bool> _filter)
        {
        }

        void IDocumentLevelContent.SelectItem(DocumentStatusItem item, bool selectFirstWhenNull)
        {
            // Selects the first row whose unwrapped item compares equal to the given item with ==.
            // selectFirstWhenNull is passed through to the base selection logic.
            SelectItem(row => row.Item.ValueOrDefault() == item, selectFirstWhenNull);
        }

        void IDocumentLevelContent.ReloadObjects()
        {
            ReloadObjects();
        }

        bool IDocumentLevelContent.HasItems => HasItems;

        void IDocumentLevelContent.SetContextMenu(IList<ButtonDefinition> commands)
        {
            base.SetContextMenu(commands);
        }
    }
}
