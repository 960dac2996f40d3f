/*
 * Base for view providers that tie one document type to either a tabbed or a modal editor. Each
 * explicit interface method checks HasModalEditor and throws InvalidOperationException for the
 * wrong editor kind. It then casts the IDocument to TDocument and delegates to a protected virtual
 * factory. A subclass overrides the factory for its own editor kind; the default versions throw
 * NotSupportedException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;


namespace Zenranix.Modeler.Core.View.TabbedEditors {
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	internal abstract class DocumentViewProviderBase<TDocument> : IDocumentViewProvider
	where TDocument : IDocument {
		public Type DocumentType => typeof(TDocument);

		public abstract Image EtoIcon { get; }

		public abstract System.Drawing.Image Icon { get; }

		public abstract bool HasModalEditor { get; }

		ITabbedEditor IDocumentViewProvider.CreateTabbedEditor(IDocument document) {
			if (HasModalEditor)
				throw new InvalidOperationException("Attempting to create a tabbed editor for a document with a modal editor.");
			// The cast throws InvalidCastException for a document that is not a TDocument, so only
			// documents matching DocumentType should arrive here.
			return CreateTabbedEditor((TDocument) document);
		}

		IFormSpec IDocumentViewProvider.CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew) {
			if (!HasModalEditor)
				throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
			return CreateModalEditor((TDocument) document, focusInfo, isNew);
		}

		/// <summary>
		/// A subclass whose HasModalEditor is false must override this, or the guard passes and
		/// this line throws.
		/// </summary>
		protected virtual ITabbedEditor CreateTabbedEditor(TDocument document) => throw new NotSupportedException();

		protected virtual IFormSpec CreateModalEditor(TDocument document, FocusInfo focusInfo, bool isNew = false) => throw new NotSupportedException();

		/// <summary>
		/// By default this does nothing; a subclass overrides it to act after either kind of editor
		/// opens.
		/// </summary>
		public virtual void AfterEditorOpened(IDocument document, bool isNew) { }
	}
}
