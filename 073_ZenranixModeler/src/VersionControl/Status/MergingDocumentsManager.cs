using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// For each document ID, keeps the document being merged and a cloned checkpoint. Commit moves
    /// the checkpoint forward, and discard rolls the document back to it.
    /// </summary>
    [Service]
    internal class MergingDocumentsManager : IMergingDocumentsManager
    {
        private readonly Dictionary<Guid, MergingDocumentInfo> mergingDocumentsRegistry;

        public MergingDocumentsManager(IProjectManager projectManager)
        {
            this.mergingDocumentsRegistry = new Dictionary<Guid, MergingDocumentInfo>();

            projectManager.ProjectClosed += OnCurrentProjectClosed;
        }

        public event EventHandler<StoppedTrackingDocumentEventArgs> StoppedTrackingDocument;

        public void StartTracking(Guid documentID, IDocument mergedDocument)
        {
            // The clone is taken first, so the checkpoint is the document as it was when tracking
            // began. Dictionary.Add throws if the ID is already tracked.
            var checkpointCopy = Replicator.MakeClone(mergedDocument, mergedDocument.StorageContainer);
            mergingDocumentsRegistry.Add(documentID, new MergingDocumentInfo { CheckpointCopy = checkpointCopy, WorkingDocument = mergedDocument });
        }

        public bool TryGetDocument(Guid documentID, out IDocument mergingDocument)
        {
            MergingDocumentInfo info;
            if (mergingDocumentsRegistry.TryGetValue(documentID, out info))
            {
                mergingDocument = info.WorkingDocument;
                return true;
            }

            mergingDocument = null;
            return false;
        }

        /// <summary>
        /// Returns a snapshot list, so starting or stopping tracking does not disturb a caller that
        /// is still enumerating.
        /// </summary>
        public IEnumerable<IDocument> GetMergingDocuments()
        {
            return mergingDocumentsRegistry.Values.Select(info => info.WorkingDocument).ToList();
        }

        public bool IsDocumentMerging(Guid documentID)
        {
            return mergingDocumentsRegistry.ContainsKey(documentID);
        }

        public bool AnyDocumentMerging()
        {
            return mergingDocumentsRegistry.Any();
        }

        public void CommitChanges(Guid documentID)
        {
            MergingDocumentInfo info;
            // IDs that are not tracked are ignored here and in DiscardChanges.
            if (!mergingDocumentsRegistry.TryGetValue(documentID, out info))
            {
                return;
            }

            var mergedDocument = info.WorkingDocument;
            // The checkpoint becomes a fresh clone of the current document, so a later discard
            // returns to this point, not to where tracking began.
            var newCheckpointCopy = Replicator.MakeClone(mergedDocument, mergedDocument.StorageContainer);
            info.CheckpointCopy = newCheckpointCopy;
        }

        public void DiscardChanges(Guid documentID)
        {
            MergingDocumentInfo info;
            if (!mergingDocumentsRegistry.TryGetValue(documentID, out info))
            {
                return;
            }

            var mergedDocument = info.WorkingDocument;
            // Copies the checkpoint onto the working document and leaves the checkpoint unchanged,
            // so discarding twice gives the same result.
            UndoManager.JustDo(mergedDocument, () => Replicator.CopyTo(info.CheckpointCopy, mergedDocument));
        }

        public void StopTrackingDocument(Guid documentID)
        {
            // The event fires only when the ID was actually tracked.
            if(mergingDocumentsRegistry.Remove(documentID)) {
                RaiseStoppedTrackingDocument(documentID);
            };
        }

        /// <summary>
        /// Clearing the registry here raises no StoppedTrackingDocument events.
        /// </summary>
        private void OnCurrentProjectClosed(IProject closedProject, bool modelerIsClosing)
        {
            // The only way a tracked documents could still exist when current project is closed is in following scenario:
            // Platform project is opened. Merging of version on platform is for example cancelled, due to the fact that it is no longer visible after cancel.
            // The user then opens a project that contains the document still being tracked by MergingDocumentsManager(Since MergingDocumentsManager would not be informed via the StoppedTrackingDocument event).
            // This could cause issues due to unreleased locks in modeler, later on, or if the user tries to save the Mergereview again(for example due to a crash).
            // If this scenario changes in the future, we might need to change the way MergingDocumentsManager interacts with this method.
            mergingDocumentsRegistry.Clear();
        }

        private void RaiseStoppedTrackingDocument(Guid documentID)
        {
            StoppedTrackingDocument?.Invoke(this, new StoppedTrackingDocumentEventArgs(documentID));
        }

        private sealed class MergingDocumentInfo
        {
            public IDocument CheckpointCopy;

            public IDocument WorkingDocument;
        }
    }
}
