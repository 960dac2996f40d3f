/*
 * Keeps, per document ID, the working document being merged and a cloned checkpoint of it.
 * StartTracking makes the first clone, CommitChanges re-clones the working document to move the
 * checkpoint forward, and DiscardChanges copies the checkpoint back onto the working document.
 * StopTrackingDocument removes one entry and raises StoppedTrackingDocument, while a project
 * closing clears the whole registry without raising it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.VersionControl.Status
{
    [Service]
    internal class MergingDocumentsManager : IMergingDocumentsManager
    {
        private readonly Dictionary<Guid, MergingDocumentInfo> mergingDocumentsRegistry;

        public MergingDocumentsManager(IProjectManager projectManager)
        {
            mergingDocumentsRegistry = new Dictionary<Guid, MergingDocumentInfo>();
            // When any project closes, every tracked entry is dropped, so documents from that
            // project can no longer be looked up.
            projectManager.ProjectClosed += OnCurrentProjectClosed;
        }

        public event EventHandler<StoppedTrackingDocumentEventArgs> StoppedTrackingDocument;

        public void StartTracking(Guid documentID, IDocument mergedDocument)
        {
            IDocument mergingDocumentCopy = Replicator.MakeClone(mergedDocument, mergedDocument.StorageContainer);
            // Dictionary.Add throws ArgumentException if the ID is already tracked, so a document
            // must be stopped before it can be tracked again.
            mergingDocumentsRegistry.Add(documentID, new MergingDocumentInfo { CheckpointCopy = mergingDocumentCopy, WorkingDocument = mergedDocument });
        }

        public bool TryGetDocument(Guid documentID, out IDocument mergingDocument)
        {
            if (!mergingDocumentsRegistry.TryGetValue(documentID, out MergingDocumentInfo mergingDocumentInfo))
            {
                mergingDocument = null;
                return false;
            }
            mergingDocument = mergingDocumentInfo.WorkingDocument;
            return true;
        }

        public IEnumerable<IDocument> GetMergingDocuments()
        {
            // ToList takes a snapshot, so callers can keep iterating while entries are added or
            // removed.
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
            // IDs that are not tracked are ignored, and the same holds in DiscardChanges.
            if (!mergingDocumentsRegistry.TryGetValue(documentID, out MergingDocumentInfo mergingDocumentInfo))
                return;

            IDocument mergingDocument = mergingDocumentInfo.WorkingDocument;
            IDocument mergingDocumentCopy = Replicator.MakeClone(mergingDocument, mergingDocument.StorageContainer);
            mergingDocumentInfo.CheckpointCopy = mergingDocumentCopy;
        }

        public void DiscardChanges(Guid documentID)
        {
            if (!mergingDocumentsRegistry.TryGetValue(documentID, out MergingDocumentInfo mergingDocumentInfo))
                return;

            IDocument mergingDocument = mergingDocumentInfo.WorkingDocument;
            UndoManager.JustDo(mergingDocument, () =>
            {
                Replicator.CopyTo(mergingDocumentInfo.CheckpointCopy, mergingDocument);
            });
        }

        public void StopTrackingDocument(Guid documentID)
        {
            // The event fires only when an entry was actually removed, so stopping an untracked ID
            // does nothing.
            bool wasMerging = mergingDocumentsRegistry.Remove(documentID);
            if (wasMerging)
                RaiseStoppedTrackingDocument(documentID);
        }

        private void OnCurrentProjectClosed(IProject closedProject, bool modelerIsClosing)
        {
            // Entries removed here do not raise StoppedTrackingDocument.
            mergingDocumentsRegistry.Clear();
        }

        private void RaiseStoppedTrackingDocument(Guid documentID)
        {
            StoppedTrackingDocument?.Invoke(this, new StoppedTrackingDocumentEventArgs(documentID));
        }

        /// <summary>
        /// CheckpointCopy is replaced by CommitChanges and read by DiscardChanges; WorkingDocument
        /// is the instance callers edit and stays fixed from StartTracking on.
        /// </summary>
        private sealed class MergingDocumentInfo
        {
            public IDocument CheckpointCopy;
            public IDocument WorkingDocument;
        }
    }
}
