/*
 * Configures a grid for the HTTP header entries of an IHasHttpHeaderEntries container. The grid
 * gets add, edit and delete tool buttons, key and value text columns, and a button column that
 * opens the expression editor for a header's value. InitLegacy and Init set up the same layout for
 * two grid config interfaces. List changes and value edits go through the undo manager, and
 * rebuildContents is invoked after an expression edit so the owner can redraw.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class HttpHeadersGrid
    {
        private readonly IHasHttpHeaderEntries container;
        /// <summary>
        /// Supplied by the owner; EditExpression calls it after the expression editor closes.
        /// </summary>
        private readonly Action rebuildContents;

        public HttpHeadersGrid(IHasHttpHeaderEntries container, Action rebuildContents)
        {
            this.container = container;
            this.rebuildContents = rebuildContents;
        }

        public void InitLegacy(IGridConfig<HttpHeaderEntry> config)
        {
            config.AddToolNewButton(AddEntry);

            config.AddToolEditButton(e =>
            {
                new HttpHeaderEntryForm(e, "Edit HTTP Header").ShowEtoDialogInTransaction(container, "edit HTTP header");
            });

            config.AddToolDeleteButton(e =>
            {
                // Removal runs as an undo step on the container.
                UndoManager.Do(container, "delete HTTP header", () => container.HeaderEntries.Remove(e));
            });

            config.AddTextColumn("Key", 50, e => e.Key);

            // The value is an expression and may be null; a null value shows as an empty cell.
            config.AddTextColumn("Value", 50, e => e.Value?.ToString() ?? string.Empty);

            //add new column with a button to edit microflow expression
            config.AddButtonColumn("", 30, e => "Edit expression", EditExpression);
        }

        public void Init(IEtoGridConfig<HttpHeaderEntry> config)
        {
            config.AddToolNewButton(AddEntry);

            config.AddToolEditButton(e =>
            {
                new HttpHeaderEntryForm(e, "Edit HTTP Header").ShowEtoDialogInTransaction(container, "edit HTTP header");
            });

            config.AddToolDeleteButton(e =>
            {
                UndoManager.Do(container, "delete HTTP header", () => container.HeaderEntries.Remove(e));
            });

            config.AddTextColumn("Key", 50, e => e.Key);

            config.AddTextColumn("Value", 50, e => e.Value?.ToString() ?? string.Empty);

            //add new column with a button to edit microflow expression
            config.AddButtonColumn("", 30, e => "Edit expression", EditExpression);
        }

        private void EditExpression(HttpHeaderEntry entry)
        {
            // The pointer reads the entry's current value and writes through UndoManager.PropDo,
            // so a changed expression becomes an undoable property change on the entry.
            var pointer = PointerUtil.New<MicroflowExpression>(
                () => entry.Value,
                v => UndoManager.PropDo(entry, nameof(HttpHeaderEntry.Value), () => entry.Value = v));

            GroupBaseUtil.EditExpression("Value", pointer, () => entry.Context);

            rebuildContents.Invoke();
        }

        private HttpHeaderEntry AddEntry()
        {
            // Built from the container but not placed in HeaderEntries until the dialog is
            // confirmed.
            var newEntry = new HttpHeaderEntry(container);

            // On cancel the entry is never added and null goes back to the grid.
            if (new HttpHeaderEntryForm(newEntry, "New HTTP Header").ShowEtoDialogInTransaction(newEntry, string.Empty))
            {
                UndoManager.Do(container, "add HTTP header", () => container.HeaderEntries.Add(newEntry));

                return newEntry;
            }

            return null;
        }
    }
}
