/*
 * Describes how published OData service documents are shown and edited: icons, services category,
 * an ordering weight and a tabbed editor factory. The type is registered as a service. The
 * constructor stores twelve dependencies, and each is used only to construct a
 * `PublishedODataServiceEditor` in `CreateTabbedEditor`. The type supports only a tabbed editor:
 * `HasModalEditor` is false and `CreateModalEditor` always throws `InvalidOperationException`.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Core;
using Zenranix.Common;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class PublishedODataServiceDocumentTypeView : NamedDocumentTypeView<PublishedODataService>, IDocumentViewProvider
    {

        private readonly IActiveProblemsManager activeProblems;
        private readonly IClipboard clipboard;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOptionProvider optionProvider;
        private readonly IProjectManager projectManager;
        private readonly IPublishedODataFileOperations publishedODataFileOperations;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public PublishedODataServiceDocumentTypeView(
            IActiveProblemsManager activeProblems,
            IClipboard clipboard,
            IDialogManager dialogManager,
            IDialogs dialogs,
            IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider,
            IProjectManager projectManager,
            IPublishedODataFileOperations publishedODataFileOperations,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.activeProblems = activeProblems;
            this.clipboard = clipboard;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.modelerSettingsManager = modelerSettingsManager;
            this.optionProvider = optionProvider;
            this.projectManager = projectManager;
            this.publishedODataFileOperations = publishedODataFileOperations;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        /// <summary>
        /// Public property returning the inherited `Type`. It satisfies the provider interface
        /// implicitly, whereas the imported web service view uses an explicit implementation.
        /// </summary>
        public Type DocumentType => Type;

        public bool HasModalEditor => false;

        public bool IsEnabled => true;

        /// <summary>
        /// Eto image for the newer UI. `Icon` below gives the System.Drawing image for the same
        /// document type.
        /// </summary>
        public override Eto.Drawing.Image EtoIcon => EtoIcons.PublishedODataService;

        public override Image Icon => Theming.Icons.PublishedODataService;

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

        /// <summary>
        /// Weight 5 places this type after or before others in the same category, depending on how
        /// weights are compared. The imported web service view uses 2.
        /// </summary>
        public override float Weight => 5.0f;

        /// <summary>
        /// No post-open work is needed, so the hook is deliberately empty.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {

        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            // Reached only if a caller ignores `HasModalEditor` being false. The exception makes
            // that misuse visible.
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            // The cast is to the concrete `PublishedODataService`, not an interface, so only that
            // class is accepted. Any other document throws `InvalidCastException`. The argument
            // order here differs from the constructor's and must follow the editor's signature.
            return new PublishedODataServiceEditor((PublishedODataService)document, activeProblems, clipboard, conflictStatusBarFactory, dialogs, dialogManager, modelerSettingsManager, optionProvider, projectManager, publishedODataFileOperations, storageUI, toolWindowManager, uiFrameworkControlFactory);
        }
    }
}
