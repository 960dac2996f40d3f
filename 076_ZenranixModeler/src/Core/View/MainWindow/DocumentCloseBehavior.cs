/*
 * Decides whether a set of open tabs may be closed by asking about merging documents and unsaved
 * editors in turn. Merging documents get a confirmation from the merge behaviour. The remaining
 * editor view models go to the save-or-discard prompt. A refusal at either step returns false.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Utility.Service]
    internal class DocumentCloseBehavior : IDocumentCloseBehavior
    {
        private readonly IMergingDocumentCloseBehavior mergingDocumentCloseBehavior;
        private readonly ISaveChangesDialogProvider saveChangesDialogProvider;

        public DocumentCloseBehavior(IMergingDocumentCloseBehavior mergingDocumentCloseBehavior, ISaveChangesDialogProvider saveChangesDialogProvider)
        {
            this.mergingDocumentCloseBehavior = mergingDocumentCloseBehavior;
            this.saveChangesDialogProvider = saveChangesDialogProvider;
        }

        public bool AskConfirmationForClosing(List<ITabViewModel> existingViewModels)
        {
            // Splits editor view models into those flagged as merging and confirmed by the merge
            // behaviour, and all others; tabs that are not editors are dropped.
            var (mergingDocuments, others) = existingViewModels.OfType<ITabbedEditorViewModel>().Partition(vm => vm.IsMergingDocument && mergingDocumentCloseBehavior.IsMergingDocument(vm.Document));

            if (mergingDocuments.Any())
            {
                var documents = mergingDocuments.Select(vm => vm.Document).Where(doc => mergingDocumentCloseBehavior.IsMergingDocument(doc)).ToList();
                // Declining the merge confirmation aborts before any save prompt appears.
                if (documents.Any() && !mergingDocumentCloseBehavior.AskConfirmationForClosing(documents))
                    return false;
            }

            // Merging documents are left out of this prompt, so they are never asked about twice.
            if (!saveChangesDialogProvider.SaveOrDiscardModifiedEditors(others.Select(v => v.Editor).ToList()))
                return false;

            return true;
        }
    }
}
