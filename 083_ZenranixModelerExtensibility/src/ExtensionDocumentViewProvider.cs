using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The editors of the loaded .NET extensions (their AppExplorerExtension&lt;TDocument&gt; exports, the Extensions
    /// API's IExtensionDocumentEditor): a document whose API interface is an editor's document type opens in that
    /// editor, the first that gives a tab for it, over the Extensions API's model of the app.
    /// </summary>
    [Service]
    public class ExtensionDocumentViewProvider : IExtensionDocumentViewProvider
    {
        // The API's editor interface is internal to the API assembly: its members are read through the interface type.
        private static readonly Type EditorInterface = typeof(ExtensionBase).Assembly.GetType("Zenranix.StudioPro.ExtensionsAPI.UI.Document.IExtensionDocumentEditor", true);

        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;
        private readonly IProjectManager projectManager;
        private readonly IContainer container;

        public ExtensionDocumentViewProvider(IEnumerable<IExtensionRegistry> extensionRegistries, IProjectManager projectManager, IContainer container)
        {
            this.extensionRegistries = extensionRegistries;
            this.projectManager = projectManager;
            this.container = container;
        }

        /// <summary>
        /// The extensions give no document type views: the IDE's own views present their document types
        /// (DatabaseConnectionDocumentTypeView, TemplateDocumentTypeView, ...).
        /// </summary>
        public Option<INamedDocumentTypeView> GetTypeViewFor(Type documentType) => Option<INamedDocumentTypeView>.None;

        public Option<ITabbedEditor> CreateEditorFor(IDocument document)
        {
            var apiInterface = ExtensionModel.ApiInterfaceOf(document.GetType());
            if (apiInterface == null)
            {
                return Option<ITabbedEditor>.None;
            }

            var model = new ExtensionModel(projectManager.Project);
            var editors = extensionRegistries.OfType<CSharpExtensionRegistry>()
                .SelectMany(registry => registry.GetLoadedExtensions().Values.OfType<CSharpExtensionInfo>())
                .SelectMany(info => info.Extensions)
                .Where(extension => EditorInterface.IsInstanceOfType(extension));
            foreach (var editor in editors)
            {
                var documentType = (Type)EditorInterface.GetProperty("DocumentType").GetValue(editor);
                if (!documentType.IsAssignableFrom(apiInterface))
                {
                    continue;
                }

                var tab = (DocumentTabViewModelBase)EditorInterface.GetMethod("EditDocumentInternal").Invoke(editor, new[] { model.Wrap(document, documentType) });
                if (tab != null)
                {
                    // Resolved now: the tool window manager stands on the dock control, which takes this provider.
                    return Option.From<ITabbedEditor>(new ExtensionDocumentTabbedEditor(document, tab, model, projectManager, container.Resolve<IStorageUI>(),
                        container.Resolve<IToolWindowManager>(), container.Resolve<IClipboard>(), container.Resolve<IModelerSettingsManager>()));
                }
            }

            return Option<ITabbedEditor>.None;
        }
    }
}
