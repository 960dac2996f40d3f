using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Provides a view for each document type.
    /// </summary>
    [RegisterAll]
    public interface IDocumentViewProvider
    {
        /// <summary>
        /// Gets the document type that this provider handles.
        /// </summary>
        System.Type DocumentType { get; }

        /// <summary>
        /// Gets a boolean value indicating whether this provider has a modal editor for its document.
        /// </summary>
        bool HasModalEditor { get; }

        /// <summary>
        /// Creates a tabbed editor for the given document.
        /// </summary>
        /// <param name="document">The document to create the editor for. Should match <see cref="DocumentType"/>.</param>
        /// <returns>The created editor.</returns>
        ITabbedEditor CreateTabbedEditor(IDocumentBase document);

        /// <summary>
        /// Shows a modal editor (if supported, check <see cref="HasModalEditor" />) for the given document. It is safe to
        /// call this method if <see cref="HasModalEditor" /> returns false.
        /// </summary>
        /// <param name="document">The document to edit..</param>
        /// <param name="focusInfo">The element in the document to focus, if any.</param>
        /// <returns>Whether the dialog was accepted.</returns>
        bool ShowModalEditor(IDocumentBase document, FocusInfo focusInfo);
    }
}
