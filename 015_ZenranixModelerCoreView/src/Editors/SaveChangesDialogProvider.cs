/*
 * Prompts once for a set of modified tab editors, then saves or discards all of them together.
 * Each public method first narrows the set to the editors that need a decision: either the one
 * given editor, or all modified editors except merging documents and one skipped editor. If
 * nothing is left, it returns true at once; otherwise DoSaveOrDiscardModifiedEditors shows
 * SaveChangesDialog and applies the answer. True means the editors were unmodified, saved or
 * discarded; false means the user cancelled.
 */
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    using System.Collections;
    using Zenranix.Modeler.Core.Gui;
    using Zenranix.Modeler.VersionControl.Status;

    [Service]
    class SaveChangesDialogProvider : ISaveChangesDialogProvider
    {
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly ITabbedEditorManager tabbedEditorManager;

        public SaveChangesDialogProvider(IMergingDocumentsManager mergingDocumentsManager, ITabbedEditorManager tabbedEditorManager)
        {
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.tabbedEditorManager = tabbedEditorManager;
        }

        public bool SaveOrDiscardModifiedEditor(ITabbedEditor editor)
        {
            if (!editor.IsModified)
            {
                return true;
            }
            return DoSaveOrDiscardModifiedEditors(new[] { editor });
        }

        public bool SaveOrDiscardAllModifiedEditorsExcept(ITabbedEditor editorToSkip)
        {
            List<ITabbedEditor> editors = tabbedEditorManager.GetAllModifiedEditors().ToList();
            
            // There is no point in asking the user to Save the document if it's merging, because the user is never allowed to save anything in this case
            // That would also be dubious user-experience design, as the user may not realise why certain documents can't be saved now
            editors.RemoveAll(editor => this.mergingDocumentsManager.IsDocumentMerging(editor.Document.ID));

            // List.Remove drops only the first match and does nothing when editorToSkip is not in
            // the list.
            editors.Remove(editorToSkip);
            if (!editors.Any())
            {
                return true;
            }

            return DoSaveOrDiscardModifiedEditors(editors);
        }

        /// <summary>
        /// Both callers pass only non-empty lists, so the single-editor branch and the list branch
        /// cover every call.
        /// </summary>
        private static bool DoSaveOrDiscardModifiedEditors(IList<ITabbedEditor> modifiedEditors)
        {
            string documentTitle;
            string extraMessage = "";
            // With two editors titled A and B, the question ends in "the following documents?",
            // followed by a blank line and the titles joined by newlines. The blank line appears
            // because extraMessage itself starts with a newline.
            if (modifiedEditors.Count == 1)
            {
                documentTitle = modifiedEditors.Single().Title;
            }
            else
            {
                documentTitle = "the following documents";
                extraMessage = Environment.NewLine + EnumerableUtil.NewlineSeparated(modifiedEditors.Select(editor => editor.Title));
            }
           
            SaveChangesResult result = SaveChangesDialog.Show(documentTitle, extraMessage);
            switch (result)
            {
                case SaveChangesResult.Save:
                    // Each editor is deregistered from finish-editing before it is saved, in list
                    // order.
                    foreach (ITabbedEditor editor in modifiedEditors)
                    {
                        editor.DeregisterFinishEditing();
                        editor.Save();
                    }
                    break;
                case SaveChangesResult.Discard:
                    foreach (ITabbedEditor editor in modifiedEditors)
                    {
                        editor.DeregisterFinishEditing();
                        editor.Discard();
                    }
                    break;
                case SaveChangesResult.Cancel:
                    // Cancel returns before touching any editor, so none is saved or discarded.
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return true;
        }
    }
}
