/*
 * Shows a dialog that lists objects sorted by a key and lets the user mark rows for removal.
 * Marked rows only go into a pending list while the dialog is open; the grid rebuilds its rows
 * from the source list minus that list. The source list is changed only after the dialog returns
 * true, and then in one document update. The delete button is enabled only while every key in the
 * selection would keep at least one unmarked object, so no key loses all of its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Undo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common {

    public class DeleteDuplicatesForm<TDocumentObject> : DefaultFormSpec where TDocumentObject:class, IDocumentObject {
        /// <summary>
        /// Pending removals. Only the delete button adds to this list, and nothing in this class
        /// ever removes entries from it.
        /// </summary>
        private readonly List<TDocumentObject> objectsToBeDeleted = new List<TDocumentObject>();
        private readonly string keyColumnName;
        private readonly Func<TDocumentObject, string> keySelector;
        private readonly string valueColumnName;
        private readonly Func<TDocumentObject, string> valueSelector;
        private readonly IList<TDocumentObject> objects;

        private DeleteDuplicatesForm(IList<TDocumentObject> objects, string keyColumnName, Func<TDocumentObject, string> keySelector, string valueColumnName, Func<TDocumentObject, string> valueSelector) {
            this.objects = objects;
            this.keyColumnName = keyColumnName;
            this.keySelector = keySelector;
            this.valueColumnName = valueColumnName;
            this.valueSelector = valueSelector;
        }

        public override string Title => "Remove duplicates.";

        IReadOnlyList<TDocumentObject> ObjectsToBeDeleted => objectsToBeDeleted;

        private void InitGrid(IEtoGridConfig<TDocumentObject> config) {
            config.ShowToolbar = true;
            config.MultiSelect = true;
            // The button appends the selection to the pending list. The grid's row source excludes
            // pending objects, so marked rows vanish from the list while the source list is still
            // untouched.
            config.AddToolDeleteManyButton(objectsToBeDeleted.AddRange).Enabled(CanDeleteSelection);
            config.AddTextColumn(keyColumnName, 100, keySelector);
            config.AddTextColumn(valueColumnName, 300, valueSelector);
        }

        private Result CanDeleteSelection(IList<TDocumentObject> selectedObjects) {
            if (selectedObjects.Count == 0)
                return Result.Failure("nothing selected");
            // Example: objects A1, A2 and B1 with keys A, A and B, and A1 and B1 selected. The
            // remaining objects are just A2, giving keys {A}. The selection keys {A, B} minus {A}
            // leave {B}, so the check fails and names 'B'. Selecting only A1 would pass, because
            // A2 still covers key A.
            var keys = objects.Except(objectsToBeDeleted).Except(selectedObjects).Select(keySelector);
            var notRepresentedKeysInSelection = selectedObjects.Select(keySelector).Except(keys).ToList();
            return Result.Conditional(!notRepresentedKeysInSelection.Any(), "selection would delete all values for the following keys: '" + String.Join("', '", notRepresentedKeysInSelection) + "'");
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
            grp.AddPanel().AddGrid("Duplicates", () => objects.Except(objectsToBeDeleted).OrderBy(keySelector), InitGrid, 250);
        }

        public static void ShowDeleteDuplicatesDialog(IDialogManager dialogManager, IList<TDocumentObject> objects, string keyColumnName, Func<TDocumentObject, string> keySelector, string valueColumnName, Func<TDocumentObject, string> valueSelector) {
            var form = new DeleteDuplicatesForm<TDocumentObject>(objects, keyColumnName, keySelector, valueColumnName, valueSelector);
            // Nothing is changed when the dialog is cancelled or nothing was marked.
            if (dialogManager.ShowEtoDialog(form) && form.ObjectsToBeDeleted.Any()) {
                // Pending objects all come from this list, so it is not empty here. Its first
                // element supplies the project and document used for the update.
                var first = objects.First();
                // All removals run inside one document update labelled "delete duplicates", rather
                // than as separate edits.
                DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(first.GetProject()).UpdateDocument(first.GetDocument(), "delete duplicates", () => {
                    foreach (var objectToBeDeleted in form.ObjectsToBeDeleted) {
                        objects.Remove(objectToBeDeleted);
                    }
                }, null);
            }
        }
    }
}
