/*
 * Registers JavaScript action documents with the modeler and opens them for editing. It supplies
 * the document category, the two icons and the columns shown when finding documents. The injected
 * services are not used here. They are passed on to a new JavaScriptActionEditor each time a
 * tabbed editor is requested. The modal editor path is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;
using Icons = Zenranix.Modeler.Theming.Icons;

namespace Zenranix.Modeler.JavaScriptActions.View
{
    [Service]
    internal partial class JavaScriptActionDocumentTypeView : NamedDocumentTypeView<JavaScriptAction>, IDocumentViewProvider
    {
        /// <summary>
        /// These services are only stored so that CreateTabbedEditor can forward them, in this
        /// order, to the JavaScriptActionEditor constructor.
        /// </summary>
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IJavaScriptActionParameterTypeManager parameterTypeManager;
        private readonly IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory;
        private readonly IDocumentResourceManager documentResourceManager;
        private readonly IFileSystem fileSystem;
        private readonly IModelerWebServer server;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public JavaScriptActionDocumentTypeView(IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, IJavaScriptActionParameterTypeManager parameterTypeManager, IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory, IDocumentResourceManager documentResourceManager, IFileSystem fileSystem, IModelerWebServer server, IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.parameterTypeManager = parameterTypeManager;
            this.javaScriptFilesProviderFactory = javaScriptFilesProviderFactory;
            this.documentResourceManager = documentResourceManager;
            this.fileSystem = fileSystem;
            this.server = server;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }
        
        /// <summary>
        /// The explicit interface member exposes the base view's Type as the provider's document
        /// type.
        /// </summary>
        Type IDocumentViewProvider.DocumentType => Type;
        
        /// <summary>
        /// False fits CreateModalEditor, which only throws.
        /// </summary>
        public bool HasModalEditor => false;
        
        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
        
        public override Image EtoIcon => EtoIcons.Javascript;
        
        public override System.Drawing.Image Icon => Icons.Javascript;
        
        public bool IsEnabled => true;

        /// <summary>
        /// Nothing extra happens after an editor opens, whether the document is new or existing.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }

        public override IFindDocumentsEntry GetFindDocumentsEntry()
        {
            // The entry is keyed by this view's Name and carries the two columns built below.
            return new TypedDocumentEntry<JavaScriptAction>(Name, GetFindDocumentColumns());
        }

        private IEnumerable<FindDocumentColumn> GetFindDocumentColumns()
        {
            // The columns are added through CollectFindDocumentColumns and read back from the
            // collector's Columns.
            var collector = new FindDocumentColumnCollector<JavaScriptAction>();
            this.CollectFindDocumentColumns(collector);
            
            return collector.Columns;
        }

        private void CollectFindDocumentColumns(FindDocumentColumnCollector<JavaScriptAction> collector)
        {
            // Each parameter becomes "Name (Type)", and the list is joined by CommaSeparated. For
            // example, parameters name:String and count:Integer give "name (String)" and "count
            // (Integer)" in one cell.
            collector.Column("Parameters", (JavaScriptAction j) =>
                j.Parameters.Select(p => $"{p.Name} ({p.TypeAsString})").CommaSeparated()
                );
            // The return type is shown as its ToString text.
            collector.Column("Return type", j => j.ReturnType.ToString());
        }

        /// <summary>
        /// Not supported: these documents always open in the tabbed editor (HasModalEditor is false).
        /// </summary>
        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            throw new NotSupportedException();
        }

        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            // The cast assumes the document is a JavaScriptAction, and any other document type
            // throws. Each call builds a separate editor with its own file manager.
            return new JavaScriptActionEditor((JavaScriptAction)document, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, parameterTypeManager, javaScriptFilesProviderFactory, documentResourceManager, fileSystem, server, conflictStatusBarFactory);
        }
    }
}
