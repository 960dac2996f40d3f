/*
 * Handles closing documents that are under conflict resolution. It checks whether a document is
 * being merged, asks the user to confirm cancelling resolution, and stops tracking documents.
 * CancelResolutionForDocumentsWithModalEditors combines these steps for merging documents that
 * have a modal editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.View.Status.Conflicts
{
	[Service]
	public class MergingDocumentCloseBehavior : IMergingDocumentCloseBehavior
	{
		private readonly IDialogs dialogs;
		private readonly IMergingDocumentsManager mergingDocumentsManager;

		public MergingDocumentCloseBehavior(IDialogs dialogs, IMergingDocumentsManager mergingDocumentsManager)
		{
			this.dialogs = dialogs;
			this.mergingDocumentsManager = mergingDocumentsManager;
		}

		public bool IsMergingDocument(IDocument document)
		{
			return mergingDocumentsManager.IsDocumentMerging(document.ID);
		}

		public bool AskConfirmationForClosing(IEnumerable<IDocument> _documents)
		{
			// The list is built once because it is both counted and enumerated for the message.
			var documents = _documents.ToList();
			// One document gives "document" and two or more give "documents". An empty list also
			// gets the singular form.
			var s = documents.Count > 1 ? "s" : "";
			var q = (
				"Are you sure you want to cancel the conflict resolution for the following document" + s + "?" + Environment.NewLine + Environment.NewLine
				+ documents.Select(d => "• " + d.GetDescription(DescriptionType.Instance)).NewlineSeparated()
			);
			return dialogs.AskQuestion(q);
		}

		public bool CancelResolutionForDocumentsWithModalEditors()
		{
			var documents = mergingDocumentsManager.GetMergingDocuments().Where(d => d.HasModalEditor()).ToList();
			if (!documents.Any())
			{
				return true;
			}
			// If the user declines, nothing is stopped and false is returned.
			if (!AskConfirmationForClosing(documents))
			{
				return false;
			}
			StopConflictResolution(documents);
			return true;
		}

		public void StopConflictResolution(IEnumerable<IDocument> documents)
		{
			foreach (var document in documents)
			{
				mergingDocumentsManager.StopTrackingDocument(document.ID);
			}
		}
	}
}
