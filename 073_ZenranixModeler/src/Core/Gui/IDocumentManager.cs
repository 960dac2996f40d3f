using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// Keeps track of the open documents and saves them.
	/// </summary>
	public interface IDocumentManager
	{
		/// <summary>
		/// Tracks the documents that are open and saves them.
		/// </summary>
		event Action DocumentsSaved;
		event Action<IDocument> ActiveDocumentChanged;

		/// <summary>
		/// Tells whether the active document, or any open document, has unsaved changes.
		/// </summary>
		bool IsActiveDocumentModified();
		bool IsAnyDocumentModified();

		/// <summary>
		/// Null when no document is active.
		/// </summary>
		[CanBeNull]
		IDocument GetActiveDocument();

		/// <summary>
		/// Returns every document that is open now.
		/// </summary>
		IEnumerable<IDocument> GetOpenDocuments();

		/// <summary>
		/// The document passed to SaveDocument must not be null.
		/// </summary>
		void SaveDocument([NotNull] IDocument document);
		void SaveActiveDocument();
		void SaveAllDocuments();

		/// <summary>
		/// Makes sure that all documents are saved.
		/// </summary>
		bool EnsureAllDocumentsSaved();

		/// <summary>
		/// Throws away the unsaved changes in open documents.
		/// </summary>
		void DiscardUnsavedChanges();
	}
}
