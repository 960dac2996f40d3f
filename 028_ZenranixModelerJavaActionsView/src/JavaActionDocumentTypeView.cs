/*
 * Provides the modeler's document-type view for Java actions: it supplies the icon and category,
 * builds the project explorer node and the find-documents entry, and creates the tabbed editor.
 * The constructor only stores the injected services, and each factory method hands its own subset
 * of them to the object it builds. Java actions open in a tabbed editor only, since the
 * modal-editor members report none and refuse to build one. Each factory method casts the incoming
 * document to JavaAction, so it must only be called with Java action documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.JavaActions.View
{
    /// <summary>
    /// Serves both as the named-document view for JavaAction and as the provider that opens its
    /// editor.
    /// </summary>
    [Service]
    internal class JavaActionDocumentTypeView : NamedDocumentTypeView<JavaAction>, IDocumentViewProvider
    {
        /// <summary>
        /// None of these services is used by this class itself; each is stored only to be forwarded
        /// to the node or the editor it creates.
        /// </summary>
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IJavaActionParameterTypeManager parameterTypeManager;
        private readonly IHelpPageOpener helpPageOpener;
        /// <summary>
        /// These three services are used only by CreateDocumentNode, which passes them to the
        /// explorer node.
        /// </summary>
        private readonly IJavaActionFileInfo javaActionFileInfo;
        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public JavaActionDocumentTypeView(
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IHelpPageOpener helpPageOpener,
            IJavaActionParameterTypeManager parameterTypeManager,
            IJavaActionFileInfo javaActionFileInfo,
            IFileSystem fileSystem,
            IProcessRunner processRunner,
            IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.helpPageOpener = helpPageOpener;
            this.parameterTypeManager = parameterTypeManager;
            this.javaActionFileInfo = javaActionFileInfo;
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        /// <summary>
        /// Implemented explicitly so the provider interface reports the same Type as the base view.
        /// </summary>
        Type IDocumentViewProvider.DocumentType
        {
            get { return Type; }
        }

        /// <summary>
        /// Stays false because CreateModalEditor always throws, so callers must check this first.
        /// </summary>
        public bool HasModalEditor => false;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.Java;

        public override System.Drawing.Image Icon => Icons.Java;

        /// <summary>
        /// Always enabled, with no condition on project or settings.
        /// </summary>
        public bool IsEnabled => true;

        /// <summary>
        /// No work is needed after the tabbed editor opens.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            // Reached only if a caller ignores HasModalEditor being false.
            throw new NotSupportedException();
        }

        public override ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, INamedDocument doc, ProjectExplorerTreeInfo info)
        {
            // The cast throws InvalidCastException if the document is not a JavaAction.
            return new JavaActionDocumentNode(explorerOperations, (JavaAction)doc, info, javaActionFileInfo, fileSystem, processRunner);
        }

        public override IFindDocumentsEntry GetFindDocumentsEntry()
        {
            // The entry is keyed by this view's Name and gets the two columns built below.
            return new TypedDocumentEntry<JavaAction>(Name, GetFindDocumentColumns());
        }

        private IEnumerable<FindDocumentColumn> GetFindDocumentColumns()
        {
            // A fresh collector per call, so every entry gets its own column list.
            var collector = new FindDocumentColumnCollector<JavaAction>();
            CollectFindDocumentColumns(collector);
            return collector.Columns;
        }

        /// <summary>
        /// The return type column uses ToString on ReturnType, so it shows whatever text that type
        /// gives.
        /// </summary>
        private void CollectFindDocumentColumns(FindDocumentColumnCollector<JavaAction> collector)
        {
            // Parameters render as "name (type)" joined by commas, for example two parameters give
            // "count (Integer), label (String)".
            collector
                .Column("Parameters", j => j.Parameters.Select(p => p.Name + " (" + p.TypeAsString + ")").CommaSeparated())
                .Column("Return type", j => j.ReturnType.ToString());
        }

        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            // The casted document plus the stored editor services go to JavaActionEditor, and the
            // editor builds its own form from them.
            return new JavaActionEditor(
                (JavaAction)document,
                projectManager,
                storageUI,
                toolWindowManager,
                clipboard,
                modelerSettingsManager,
                uiFrameworkControlFactory,
                parameterTypeManager,
                conflictStatusBarFactory);
        }
    }
}
