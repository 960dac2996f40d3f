using System;
#nullable enable

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Manage document editing using <see cref="IDocumentTypeView"/>.
	/// </summary>
	public interface IDocumentViewManager
	{
		/// <summary>
		/// Tells if a modal editor is opened for the given document instance.
		/// </summary>
		bool HasModalEditor(IDocument document);

		/// <summary>
		/// Opens an editor (modal or tabbed) for the given document instance.
		/// </summary>
		/// <param name="document">The document instance.</param>
		/// <param name="focusInfo">The object that should be focused after opening.</param>
		void EditDocument(IDocument document, FocusInfo focusInfo = default);

		/// <summary>
		/// Gets the document type view with a static type of the given document.
		/// </summary>
		/// <exception cref="Exception">
		/// An exception is thrown if the document view for the given type does not exist.
		/// </exception>
		INamedDocumentTypeView GetView<TDocument>() where TDocument : INamedDocument;

		/// <summary>
		/// Gets the document type view with a runtime type of the given document.
		/// </summary>
		/// <exception cref="Exception">
		/// An exception is thrown if the document view for the given type does not exist.
		/// </exception>
		INamedDocumentTypeView GetView(INamedDocument document);

		/// <summary>
		/// Gets the a document view by type.
		/// </summary>
		/// <exception cref="Exception">
		/// An exception is thrown if the document view for the given type does not exist.
		/// </exception>
		INamedDocumentTypeView GetView(Type type);
	}
}
