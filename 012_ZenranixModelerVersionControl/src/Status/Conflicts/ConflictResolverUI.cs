/*
 * Drives interactive resolution of merge conflicts for a project document. StartConflictResolution
 * merges the start, your and their versions of a conflicted unit, writes the automatically
 * accepted differences into the start contents, and registers the result as a separate merging
 * document with the merging documents manager under the project document's ID. ResolveUsingSource
 * and MarkAsResolved then change that merging document and record resolved conflicts, each as an
 * undoable step that is saved right away. AcceptConflictResolution comes last: it copies the
 * merging document back into the project document, but only once no unresolved conflicts remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    [Service]
    class ConflictResolverUI : IConflictResolverUI
    {
        public ConflictResolverUI(IConflictedUnitsRetriever conflictedUnitsRetriever,
            IMergeAlgorithm mergeAlgorithm, IStorageUI storageUI, IStatusCacheManager statusCacheManager,
            IMergingDocumentsManager mergingDocumentsManager,
            IConflictResolutionManager conflictResolutionManager,
            IDifferenceApplicabilityChecker differenceApplicabilityChecker,
            IDialogs dialogs)
        {
            this.conflictedUnitsRetriever = conflictedUnitsRetriever;
            this.mergeAlgorithm = mergeAlgorithm;
            this.storageUI = storageUI;
            this.statusCacheManager = statusCacheManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.conflictResolutionManager = conflictResolutionManager;
            this.differenceApplicabilityChecker = differenceApplicabilityChecker;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Returns None when the retriever finds no conflicted units for the document, and nothing
        /// is tracked in that case.
        /// </summary>
        public Option<IDocument> StartConflictResolution(IDocument projectDocument)
        {
            var units = conflictedUnitsRetriever.Retrieve(projectDocument.ID);
            if (!units.HasValue)
                return Option.None;

            var (startUnit, yourUnit, theirUnit) = units.Value;
            var result = mergeAlgorithm.MergeContents(startUnit.Contents, yourUnit.Contents, theirUnit.Contents);
            // The accepted differences are applied in place to startUnit.Contents, so the base
            // contents become the auto-merged state before they are converted into a storage unit.
            new DifferenceApplier().Apply(startUnit.Contents,
                result.AcceptedGroups.SelectMany(g => g.Differences).ToList());

            var mergingDocument = (IDocument)MprObjectConverter.ToStorageUnit(startUnit.Contents, projectDocument.StorageContainer);
            mergingDocumentsManager.StartTracking(projectDocument.ID, mergingDocument);

            return Option.Some(mergingDocument);
        }

        public void ResolveUsingSource(System.Guid mergingDocumentID, Conflict conflict,
            DifferenceSource source, string elementText)
        {
            // Only Conflict.Applicable carries difference groups, so any other kind of conflict
            // throws instead of being resolved.
            if (!(conflict is Conflict.Applicable applicableConflict))
                throw new InvalidOperationException();

            // An ID that is not tracked as a merging document makes this a silent no-op.
            if (!this.mergingDocumentsManager.TryGetDocument(mergingDocumentID, out var mergingDocument))
                return;

            // Only groups whose Source matches the chosen source are flattened into one list, and
            // groups from any other source are ignored.
            var diffs = applicableConflict.DifferenceGroups.Where(dg => dg.Source == source)
                .SelectMany(dg => dg.Differences).ToList();

            var currentContents = MprObjectConverter.FromStorageUnit(mergingDocument);
            var acceptedContents = conflictResolutionManager.GetContentsInAcceptedState(mergingDocumentID);
            // The differences are checked against both the accepted-state contents and the current
            // contents. An earlier apply or a manual edit to the affected objects makes them
            // incompatible.
            if (!differenceApplicabilityChecker.IsCompatible(acceptedContents, currentContents, diffs))
            {
                // conflict not applicable anymore (e.g. we did another apply which resolved this conflict or did changes in objects affected by this conflict)
                var message = "This conflict cannot be resolved because the affected objects have been modified." +
                    Environment.NewLine + Environment.NewLine +
                    "Do you want to mark the conflict as resolved? Otherwise you can go back to your document and undo the changes.";

                // If the user confirms, the conflict is recorded as resolved without applying any
                // difference. Otherwise nothing changes.
                if (dialogs.AskWarning(message))
                {
                    MarkAsResolved(mergingDocumentID, applicableConflict, elementText);
                }
                return;
            }

            // copy into new structure so we know what has been changed
            new DifferenceApplier().Apply(currentContents, diffs);
            // A fresh storage unit is built rather than writing into mergingDocument, so the
            // document keeps its old state until the copy below.
            var updatedDocument = (IDocument)MprObjectConverter.ToStorageUnit(currentContents,
                mergingDocument.StorageContainer);
            // The backup is cloned before the copy on the next line, so the undo action can
            // restore the content from before the resolution.
            var backupDocument = Replicator.MakeClone(mergingDocument, mergingDocument.StorageContainer);

            // JustDo applies the new content outside the recorded step. The Do block then
            // registers redo and undo actions that swap between the updated and backup snapshots,
            // and records the conflict as resolved in the same step.
            UndoManager.JustDo(mergingDocument, () => Replicator.CopyTo(updatedDocument, mergingDocument));
            UndoManager.Do(mergingDocument, "resolve " + elementText + " using " + source.GetCaption(), () =>
            {
                //add action for doing, undo/redo functionality is handled by two separate undo managers.
                mergingDocument.GetUndoManager().AddAction(
                    () => Replicator.CopyTo(updatedDocument, mergingDocument),
                    () => Replicator.CopyTo(backupDocument, mergingDocument));
                conflictResolutionManager.AddResolvedConflict(mergingDocument.ID, applicableConflict);
            });
            mergingDocument.Save(storageUI);
        }

        public void MarkAsResolved(Guid mergingDocumentID, Conflict conflict, string elementText)
        {
            if (!this.mergingDocumentsManager.TryGetDocument(mergingDocumentID, out var mergingDocument))
                return;

            // Recording the resolution and saving share one undo step labelled with elementText.
            UndoManager.Do(mergingDocument, "mark " + elementText + " as resolved", () =>
            {
                conflictResolutionManager.AddResolvedConflict(mergingDocument.ID, conflict);
                mergingDocument.Save(storageUI);
            });
        }

        public bool AcceptConflictResolution(IDocument projectDocument)
        {
            // The lookup uses the project document's ID, the same key that StartConflictResolution
            // used when it started tracking.
            if (!this.mergingDocumentsManager.TryGetDocument(projectDocument.ID, out var mergingDocument))
                return false;

            // Accepting is refused with a warning while any conflict is still unresolved, and the
            // merging document stays tracked.
            if (conflictResolutionManager.GetUnresolvedConflicts(projectDocument.ID).Any())
            {
                dialogs.Warning("You still have unresolved conflicts. Please resolve them before accepting.");
                return false;
            }

            mergingDocumentsManager.StopTrackingDocument(mergingDocument.ID);
            // The merged content overwrites the project document through JustDo, and the steps
            // that follow notify the project, clear the stored contents conflicts, save, and
            // refresh the cached version-control status.
            UndoManager.JustDo(mergingDocument, () => Replicator.CopyTo(mergingDocument, projectDocument));
            projectDocument.GetProject().RaiseDocumentContentsChanged(new[] { projectDocument }, false);
            projectDocument.ContentsConflicts.Clear();
            projectDocument.Save(storageUI);
            statusCacheManager.RefreshUnit(projectDocument);

            return true;
        }

        /// <summary>
        /// Collaborators supplied through the constructor, which the class uses but does not
        /// create.
        /// </summary>
        private readonly IConflictedUnitsRetriever conflictedUnitsRetriever;
        private readonly IMergeAlgorithm mergeAlgorithm;
        private readonly IStorageUI storageUI;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly IConflictResolutionManager conflictResolutionManager;
        private readonly IDifferenceApplicabilityChecker differenceApplicabilityChecker;
        private readonly IDialogs dialogs;
    }
}
