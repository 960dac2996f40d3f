/*
 * Registry of the ids of documents being merged, held in a set. Tracking an id twice keeps one
 * entry, and stopping an untracked id does nothing.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
	[Service]
	internal class MergingDocumentsRegistry : IMergingDocumentsRegistry
	{
		private readonly HashSet<Guid> documents = new HashSet<Guid>();

		public void TrackDocument(Guid documentId)
		{
			documents.Add(documentId);
		}

		public bool IsDocumentMerging(Guid documentId)
		{
			return documents.Contains(documentId);
		}

		public void StopTrackingDocument(Guid documentId)
		{
			documents.Remove(documentId);
		}
	}
}
