/*
 * Handles closing an editor tab whose document is in the middle of conflict resolution. The
 * behavior applies only while the merging manager tracks that document. If the user declines the
 * confirmation, the tab stays open and tracking continues. If the user confirms, tracking stops
 * and closing goes ahead.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    internal class MergingDocumentEditorTabClosingBehavior : IEditorTabClosingBehavior
    {
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly IDialogs dialogs;

        public MergingDocumentEditorTabClosingBehavior(IMergingDocumentsManager mergingDocumentsManager, IDialogs dialogs)
        {
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.dialogs = dialogs;
        }

        public bool CanExecute(ITabbedEditor editor)
        {
            return mergingDocumentsManager.IsDocumentMerging(editor.Document.ID);
        }

        public bool Execute(ITabbedEditor editor)
        {
            var exit = dialogs.AskQuestion("Are you sure you want to cancel the conflict resolution?");

            if (!exit)
            {
                return false;
            }

            mergingDocumentsManager.StopTrackingDocument(editor.Document.ID);

            return true;
        }
    }
}
