using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document;

/// <summary>
/// Adds custom document types to the add-document menu.
/// </summary>
public abstract class AddDocumentMenuExtension : UIExtensionBase
{
    /// <summary>
    /// Gets extension's list of custom document types.
    /// </summary>
    public abstract IEnumerable<AddDocumentMenuItem> GetItems();
}
