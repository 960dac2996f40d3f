using Zenranix.StudioPro.ExtensionsAPI.Model;
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document;

/// <summary>
/// Both callbacks default to no-ops, so the host can invoke them before an extension sets them.
/// </summary>
public abstract class DocumentTabViewModelBase : ViewModelBase
{
    /// <summary>
    /// Called when the AppExplorer's current document changes.
    /// </summary>
    private Action onDocumentChanged = () => { };
    /// <summary>
    /// Receives the element to focus inside this document.
    /// </summary>
    private Action<IElement> focusElement = _ => { };

    /// <summary>
    /// Gets or sets the callback which allows to focus at a specific <see cref="IElement"/> within the given document
    /// </summary>
    public Action<IElement> FocusElement
    {
        get => focusElement;
        set => SetPropertyIfChanged(ref focusElement, value);
    }

    /// <summary>
    /// Gets or sets the callback to be triggered when current document is changed in the AppExplorer.
    /// </summary>
    public Action OnDocumentChanged
    {
        get => onDocumentChanged;
        set => SetPropertyIfChanged(ref onDocumentChanged, value);
    }
}
