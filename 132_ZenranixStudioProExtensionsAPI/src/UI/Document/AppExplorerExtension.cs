using Eto.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document;

/// <summary>
/// Handles only documents of type TDocument; the host routes documents through DocumentType.
/// </summary>
public abstract class AppExplorerExtension<TDocument> : UIExtensionBase, IExtensionDocumentEditor where TDocument : IDocument
{
    /// <summary>
    /// The host compares this type to decide which documents this editor is offered.
    /// </summary>
    Type IExtensionDocumentEditor.DocumentType => typeof(TDocument);

    /// <summary>
    /// Null from the typed method is passed straight through to the host.
    /// </summary>
    Image? IExtensionDocumentEditor.TryGetIconInternal(IDocument document) => TryGetIcon((TDocument) document);

    /// <summary>
    /// Returning null here means the extension declines, letting other extensions try the same
    /// document.
    /// </summary>
    DocumentTabViewModelBase IExtensionDocumentEditor.EditDocumentInternal(IDocument document) => EditDocument((TDocument) document);

    /// <summary>
    /// Asks the extension to be the handler for editing a given <paramref name="document"/>. By returning a <see cref="DocumentTabViewModelBase"/>, you become the handler
    /// for the document in the AppExplorer window in Studio Pro. Selecting a document in the AppExplorer triggers an event and
    /// every extension receives a document to check if it wants to open it. If it returns null, that indicates the extension is not responsible for editing that document type, and it will be passed
    /// onto the other extensions until a handler is found.
    /// </summary>
    /// <param name="document">The document</param>
    public abstract DocumentTabViewModelBase? EditDocument(TDocument document);

    /// <summary>
    /// Asks the extension to provide an icon for a given <paramref name="document"/>, which will be displayed next to the document name
    /// in the AppExplorer window. Returning null shows an empty icon. If the method isn't overridden
    /// then Studio Pro will try to use the standard Zenranix icon for the document.
    /// </summary>
    /// <param name="document">The document whose icon should be retrieved.</param>
    /// <returns>The icon for the document.</returns>
    public virtual Image? TryGetIcon(TDocument document) => null;
}
