/*
 * Contract for tracking which documents, identified by Guid, are currently being merged.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
	public interface IMergingDocumentsRegistry
	{
		void TrackDocument(Guid documentId);

		bool IsDocumentMerging(Guid documentId);

		void StopTrackingDocument(Guid documentId);
	}
}
