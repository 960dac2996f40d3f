using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Keeps track of what documents are open in special mode useful for versions control 
    /// (mergin local copy of document with version at HEAD)
    /// </summary>
    public interface IMergingDocumentsManager
    {
        /// <summary>
        /// Raised by StopTrackingDocument, which CommitChanges and DiscardChanges call internally
        /// as the summary below describes. Subscribers update their UI from it.
        /// </summary>
        event EventHandler<StoppedTrackingDocumentEventArgs> StoppedTrackingDocument;
        /// <summary>
        /// mergedDocument is the merging copy that TryGetDocument later returns for documentID.
        /// </summary>
        void StartTracking(Guid documentID, IDocument mergedDocument);

        /// <summary>
        /// Returns false when the document is not being tracked.
        /// </summary>
        bool TryGetDocument(Guid documentID, out IDocument mergingDocument);

        IEnumerable<IDocument> GetMergingDocuments();

        bool IsDocumentMerging(Guid documentID);
        
        bool AnyDocumentMerging();

        /// <summary>
        /// Both end tracking for the document, so afterwards it no longer appears in
        /// GetMergingDocuments.
        /// </summary>
        void CommitChanges(Guid documentID);
        void DiscardChanges(Guid documentID);

        /// <summary>
        /// General approach for making changes:
        /// <list type="number">
        /// <item>
        /// <description>You modify the documents which should stop conflict merging by using the <see cref="CommitChanges"/> or <see cref="DiscardChanges"/> methods.
        /// This method calls internally the <see cref="StopTrackingDocument"/> which removes the documents from the <see cref="GetMergingDocuments"/> list
        /// and fires the <see cref="StoppedTrackingDocument"/> with a given event argument.</description></item>
        /// <item> <description> To listen for these events use the <see cref="StoppedTrackingDocument"/> event.
        /// You can use this event to update your GUI, viz <seealso cref="Zenranix.Modeler.Controls.MergingDocumentsBar"/> as a good template how to listen for this event.
        /// Also see the test in <seealso cref="Zenranix.Modeler.VersionControl.Test.MergingDocumentManagerTest"/>.
        /// </description></item>
        /// </list>
        /// </summary>
        /// <param name="documentID">The Guid of the merging document to stop</param>
        void StopTrackingDocument(Guid documentID);
    }
}
