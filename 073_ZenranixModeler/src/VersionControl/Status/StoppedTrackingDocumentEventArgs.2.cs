/*
 * Event data carrying the ID of a document that is no longer being tracked.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
    public sealed class StoppedTrackingDocumentEventArgs : EventArgs
    {
        public StoppedTrackingDocumentEventArgs(Guid documentID)
        {
            DocumentID = documentID;
        }

        public Guid DocumentID { get; }
    }
}
