using Emd = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Emp = Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Provides access to document and entity selection dialogs in Studio Pro.
/// </summary>
public interface ISelectorDialogService
{
    /// <summary>
    /// Opens a dialog that allows the user to select a specific document originating from an extensions.
    /// </summary>
    /// <typeparam name="TDocument">The type of document to be selected.</typeparam>
    /// <param name="options">Options for customization of the document selection dialog.</param>
    /// <returns>A task containing the result of selection.</returns>
    Task<SelectorResult<TDocument>> SelectDocumentAsync<TDocument>(DocumentSelectorDialogOptions<TDocument> options)
        where TDocument : class, Emp.IDocument;

    /// <summary>
    /// Opens a dialog that allows the user to select any loose document.
    /// </summary>
    /// <param name="options">Options for customization of the document selection dialog.</param>
    /// <returns>A task containing the result of selection.</returns>
    Task<SelectorResult<Emp.IDocument>> SelectDocumentUntypedAsync(DocumentSelectorDialogOptions<Emp.IDocument> options);

    /// <summary>
    /// Opens a dialog that allows the user to select an entity.
    /// </summary>
    /// <param name="options">Options for customization of the entity selection dialog.</param>
    /// <returns>A task containing the result of selection.</returns>
    Task<SelectorResult<Emd.IEntity>> SelectEntityAsync(EntitySelectorDialogOptions options);
}
