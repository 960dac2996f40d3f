/*
 * Contract for tracking documents under merge by their ID: start tracking, look documents up,
 * commit or discard their changes, and stop tracking, with an event raised when tracking stops.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IMergingDocumentsManager
    {
        event EventHandler<StoppedTrackingDocumentEventArgs> StoppedTrackingDocument;
        void StartTracking(Guid documentID, IDocument mergedDocument);
        bool TryGetDocument(Guid documentID, out IDocument mergingDocument);
        IEnumerable<IDocument> GetMergingDocuments();
        bool IsDocumentMerging(Guid documentID);
        bool AnyDocumentMerging();
        void CommitChanges(Guid documentID);
        void DiscardChanges(Guid documentID);
        void StopTrackingDocument(Guid documentID);
    }
}
