/*
 * Shows the parts of a form-data request in a grid with add, edit, delete and reorder tools. Every
 * change to the part list runs inside UndoManager.Do on the request handling, so each action
 * becomes one undoable step. Adding builds a part and opens FormDataPartEditor on it. The part is
 * inserted only if that dialog returns true.
 */
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class FormDataFormPart
    {
        private readonly FormDataRequestHandling requestHandling;

        public FormDataFormPart(FormDataRequestHandling requestHandling)
        {
            this.requestHandling = requestHandling;
        }

        public void CollectControls(IGroup grp)
        {
            grp.AddGrid("Parts", () => requestHandling.Parts, InitGrid, 274);
        }

        /// <summary>
        /// Multi-select lets the delete tool act on several parts at once. Move up and move down
        /// act on a single part.
        /// </summary>
        private void InitGrid(IEtoGridConfig<FormDataPart> config)
        {
            config.MultiSelect = true;
            config.AddToolAddButton(Add);
            config.AddToolEditButton(p => Edit(p), "Edit", null);
            // The delete tool is enabled only when at least one row is selected. The Del key
            // triggers it as well.
            config.AddToolCustomManyButton("Delete", parts => Delete(parts.ToList()), Zenranix.Modeler.Theming.EtoIcons.Clear)
                .Enabled(selection => Result.Conditional(selection.Count > 0, "please select at least one part to delete"))
                .ShortcutKey(Eto.Forms.Keys.Delete, "Del");
            config.AddToolMoveUpButton(MoveUp);
            config.AddToolMoveDownButton(MoveDown);

            config.AddTextColumn("Key", 100, p => p.Key);
            config.AddTextColumn("Value", 100, p => p.Value?.ToString());
        }

        /// <summary>
        /// Creation, editing and insertion share one undo step. If the dialog returns false the
        /// part is not added, and null is returned to the grid.
        /// </summary>
        private FormDataPart Add()
        {
            FormDataPart part = null;
            UndoManager.Do(requestHandling, "Add part", () =>
            {
                part = new FormDataPart(requestHandling);
                if (Edit(part))
                {
                    requestHandling.Parts.Add(part);
                }
                else
                {
                    part = null;
                }
            });
            return part;
        }

        /// <summary>
        /// The dialog runs in a transaction on the part and reports whether it was accepted.
        /// </summary>
        private static bool Edit(FormDataPart part)
        {
            return new FormDataPartEditor(part).ShowEtoDialogInTransaction(part, "Edit part");
        }

        /// <summary>
        /// The word "part" or "parts" follows the selection size, both in the question and in the
        /// undo label. Nothing is removed unless the user confirms.
        /// </summary>
        private void Delete(List<FormDataPart> parts)
        {
            string suffix = parts.Count == 1 ? "part" : "parts";
            if (Dialogs.AskQuestion("Are you sure you want to delete the selected " + suffix + "?"))
            {
                UndoManager.Do(requestHandling, "delete " + suffix, () => parts.ForEach(p => requestHandling.Parts.Remove(p)));
            }
        }

        private void MoveUp(FormDataPart obj)
        {
            UndoManager.Do(requestHandling, "move part up", () => requestHandling.Parts.MoveUp(obj));
        }

        private void MoveDown(FormDataPart obj)
        {
            UndoManager.Do(requestHandling, "move part down", () => requestHandling.Parts.MoveDown(obj));
        }
    }
}
