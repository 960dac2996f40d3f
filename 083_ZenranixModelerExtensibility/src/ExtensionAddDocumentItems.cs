using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The loaded extensions' entries of the explorer's Add menus (their AddDocumentMenuExtension exports). The extension
    /// adds the document it makes itself, so an entry gives the explorer no document to add: the document made is handed on
    /// to be opened and selected.
    /// </summary>
    public static class ExtensionAddDocumentItems
    {
        /// <summary>
        /// Each loaded extension's entries, with their category.
        /// </summary>
        public static IEnumerable<(string category, AddDocumentItem item)> Get(IEnumerable<IExtensionRegistry> registries, Action<INamedDocument> created) =>
            registries.OfType<CSharpExtensionRegistry>().SelectMany(registry => registry.LoadedExtensionsOf<AddDocumentMenuExtension>()).SelectMany(extension => extension.GetItems().Select(item =>
                (item.Category, new AddDocumentItem(item.DocumentTypeCaption, item.Icon, folder =>
                {
                    var model = (ExtensionModel)extension.currentApp ?? new ExtensionModel(folder.GetProject());
                    var document = item.TryCreateDocument((IFolderBase)model.Wrap(folder, typeof(IFolderBase)));
                    if (document != null)
                        created((INamedDocument)ExtensionModel.OriginalOf(document));
                    return Option<INamedDocument>.None;
                }))));

        /// <summary>
        /// Whether a loaded extension that adds documents edits the IDE's documents of this type: its entry stands for the
        /// IDE's own (a bare document of the type).
        /// </summary>
        public static bool AddsDocumentsOf(IEnumerable<IExtensionRegistry> registries, Type documentType)
        {
            var apiInterface = ExtensionModel.ApiInterfaceOf(documentType);
            return apiInterface != null && registries.OfType<CSharpExtensionRegistry>().SelectMany(registry => registry.GetLoadedExtensions().Values.OfType<CSharpExtensionInfo>())
                .Where(info => info.Extensions.OfType<AddDocumentMenuExtension>().Any())
                .SelectMany(info => info.Extensions.OfType<IExtensionDocumentEditor>())
                .Any(editor => editor.DocumentType.IsAssignableFrom(apiInterface));
        }
    }
}
