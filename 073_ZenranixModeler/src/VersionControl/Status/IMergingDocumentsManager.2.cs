/*
 * Tracks documents being merged, keyed by document GUID. StartTracking registers a merged
 * document, and the query methods look it up. CommitChanges, DiscardChanges and
 * StopTrackingDocument act on a tracked ID, and an event is exposed for when tracking stops.
 */
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;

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
