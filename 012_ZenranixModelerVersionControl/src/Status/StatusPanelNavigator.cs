/*
 * Moves the user to what the status panel points at: a unit's project location, a document tab, or
 * one object inside a document. NavigateToDocumentObject edits the document with the object
 * focused, whereas FocusOnDocumentObject only focuses an editor that the tabbed editor manager
 * already returns. Focusing an object and opening a tab both skip documents that have a modal
 * editor.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    [Service]
    public class StatusPanelNavigator : IStatusPanelNavigator
    {
        private readonly ITabbedEditorManager tabbedEditorManager;

        public StatusPanelNavigator(ITabbedEditorManager tabbedEditorManager)
        {
            this.tabbedEditorManager = tabbedEditorManager;
        }

        public void NavigateToDocumentObject(IStorageUnit unit, Guid elementID)
        {
            if (unit is IDocument document)
            {
                // If no object has that ID, documentObject is null and the FocusInfo gets a null
                // element, but Edit is still called.
                IDocumentObject documentObject = unit.Find(o => o.ID == elementID) as IDocumentObject;
                document.Edit(new FocusInfo(documentObject?.GetSelectableElement(), true), false);
                return;
            }

            // Units that are not documents fall back to their project location.
            new ProjectLocation(unit).GoTo();
        }

        public void FocusOnDocument(ProjectStatusItem item)
        {
            // Other kinds of status item are ignored.
            if (item is UnitStatusItem unitStatusItem)
            {
                NavigateToUnitStatusItem(unitStatusItem);
            }
        }

        public void FocusOnDocumentObject(IStorageUnit unit, Guid elementID)
        {
            if (unit is IDocument document && !document.HasModalEditor())
            {
                IDocumentObject documentObject = unit.Find(o => o.ID == elementID) as IDocumentObject;
                // If no editor is returned for the document, nothing is focused.
                this.tabbedEditorManager.GetEditor(document)?.FocusElement(new FocusInfo(documentObject?.GetSelectableElement(), false));
            }
        }

        private void NavigateToUnitStatusItem(UnitStatusItem unitStatusItem)
        {
            IStorageUnit unit = unitStatusItem.Unit;
            new ProjectLocation(unit).GoTo();

            // The project location is always shown. A tab opens only for added items, contents
            // conflicts, add/delete or delete/add tree conflicts, and modified items that are not
            // tree conflicts; for example, a tree conflict of any other type opens no tab.
            switch (unitStatusItem)
            {
                case AddedStatusItem _:
                case ContentsConflictStatusItem _:
                case TreeConflictStatusItem _ when unit.TreeConflict == TreeConflictType.AddDelete || unit.TreeConflict == TreeConflictType.DeleteAdd:
                case ModifiedStatusItem _ when !(unitStatusItem is TreeConflictStatusItem):
                    TryOpenTabbedDocument(unit);
                    break;
            }
        }

        private static void TryOpenTabbedDocument(IStorageUnit unit)
        {
            if (unit is IDocument document && !document.HasModalEditor())
            {
                new DocumentLocation(document, "").GoTo();
            }
        }
    }
}
