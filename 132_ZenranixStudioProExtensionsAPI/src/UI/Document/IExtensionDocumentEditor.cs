using Eto.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document
{
	/// <summary>
	/// Mechanism that allows Studio Pro extensions to display custom document types.
	/// </summary>
	internal interface IExtensionDocumentEditor
	{
		/// <summary>
		/// Gets a type of document that can be displayed by editor.
		/// The document type must be a derived from <see cref="IDocument"/>.
		/// </summary>
		public System.Type DocumentType { get; }

		/// <summary>
		/// Attempts to get an icon for the document with the specified identifier and document type.
		/// </summary>
		/// <returns>The icon associated with the document, or null if no icon is available.</returns>
		Image TryGetIconInternal(IDocument document);

		/// <summary>
		/// Allows editor to return an editor tab view model for given <paramref name="document"/>.
		/// The document must be of the type defined as <see cref="DocumentType"/>.
		/// </summary>
		DocumentTabViewModelBase EditDocumentInternal(IDocument document);
	}
}
