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
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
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
        /// A named document type that a loaded extension edits, and that the IDE has no view for (its own views, such as
        /// DatabaseConnectionDocumentTypeView and TemplateDocumentTypeView, are asked first), is shown in the App Explorer with
        /// the icon that the first of its editors gives each document.
        /// </summary>
        public Option<INamedDocumentTypeView> GetTypeViewFor(Type documentType)
        {
            var apiInterface = ExtensionModel.ApiInterfaceOf(documentType);
            var editor = apiInterface == null || !typeof(NamedDocument).IsAssignableFrom(documentType) ? null : EditorsOf(apiInterface).FirstOrDefault();
            if (editor == null)
            {
                return Option<INamedDocumentTypeView>.None;
            }

            Eto.Drawing.Image IconOf(INamedDocument document) => (Eto.Drawing.Image)EditorInterface.GetMethod("TryGetIconInternal")
                .Invoke(editor, new[] { new ExtensionModel(projectManager.Project).Wrap(document, DocumentTypeOf(editor)) });
            return Option.From((INamedDocumentTypeView)Activator.CreateInstance(typeof(TypeView<>).MakeGenericType(documentType), (Func<INamedDocument, Eto.Drawing.Image>)IconOf));
        }

        public Option<ITabbedEditor> CreateEditorFor(IDocument document)
        {
            var apiInterface = ExtensionModel.ApiInterfaceOf(document.GetType());
            if (apiInterface == null)
            {
                return Option<ITabbedEditor>.None;
            }

            var model = new ExtensionModel(projectManager.Project);
            foreach (var editor in EditorsOf(apiInterface))
            {
                var tab = (DocumentTabViewModelBase)EditorInterface.GetMethod("EditDocumentInternal").Invoke(editor, new[] { model.Wrap(document, DocumentTypeOf(editor)) });
                if (tab != null)
                {
                    // Resolved now: the tool window manager stands on the dock control, which takes this provider.
                    return Option.From<ITabbedEditor>(new ExtensionDocumentTabbedEditor(document, tab, model, projectManager, container.Resolve<IStorageUI>(),
                        container.Resolve<IToolWindowManager>(), container.Resolve<IClipboard>(), container.Resolve<IModelerSettingsManager>()));
                }
            }

            return Option<ITabbedEditor>.None;
        }

        // The loaded extensions' editors whose document type the API interface is.
        private IEnumerable<object> EditorsOf(Type apiInterface) => extensionRegistries.OfType<CSharpExtensionRegistry>()
            .SelectMany(registry => registry.LoadedExtensionsOf<object>())
            .Where(extension => EditorInterface.IsInstanceOfType(extension) && DocumentTypeOf(extension).IsAssignableFrom(apiInterface));

        private static Type DocumentTypeOf(object editor) => (Type)EditorInterface.GetProperty("DocumentType").GetValue(editor);

        /// <summary>
        /// The presentation of an extension's document type: no icon or category of its own; each document's node has the
        /// extension's icon for it (the explorer's icon when the extension gives none).
        /// </summary>
        private sealed class TypeView<T> : NamedDocumentTypeView<T> where T : NamedDocument
        {
            private readonly Func<INamedDocument, Eto.Drawing.Image> iconOf;

            public TypeView(Func<INamedDocument, Eto.Drawing.Image> iconOf) => this.iconOf = iconOf;

            public override Eto.Drawing.Image EtoIcon => null;

            public override System.Drawing.Image Icon => null;

            public override INamedDocumentCategory Category => null;

            public override ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, INamedDocument doc, ProjectExplorerTreeInfo info) =>
                new NamedDocumentNode(explorerOperations, null, doc, info, icon: iconOf(doc));
        }
    }
}
