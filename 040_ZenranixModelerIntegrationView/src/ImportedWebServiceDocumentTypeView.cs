/*
 * Describes how imported web service documents appear and are edited in the modeler. It supplies
 * both icon forms, the services category, an ordering weight, and a factory for the tabbed editor.
 * The type is registered as a service. Each of the twelve injected dependencies is kept only so it
 * can be forwarded to every `ConsumedWebServiceEditor` created in `CreateTabbedEditor`. The
 * document type is tabbed-only: `HasModalEditor` is false and asking for a modal editor throws.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Gui;
using System;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class ImportedWebServiceDocumentTypeView : NamedDocumentTypeView<ImportedWebService>, IDocumentViewProvider
    {
        private readonly IAskForCredentialsFactory askForCredentialsFactory;
        private readonly IClipboard clipboard;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IWsdlCompiler wsdlCompiler;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public ImportedWebServiceDocumentTypeView(
            IAskForCredentialsFactory askForCredentialsFactory,
            IClipboard clipboard,
            IDialogManager dialogManager,
            IDialogs dialogs,
            IIconManager iconManager,
            IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IWsdlCompiler wsdlCompiler,
            IConflictStatusBarFactory conflictStatusBarFactory
            )
        {
            this.askForCredentialsFactory = askForCredentialsFactory;
            this.clipboard = clipboard;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.wsdlCompiler = wsdlCompiler;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        /// <summary>
        /// `Icon` is the System.Drawing image used by the older UI. `EtoIcon` below is the Eto
        /// image for the same document type.
        /// </summary>
        public override Image Icon => Icons.ConsumedWebService;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.ConsumedWebService;

        public bool HasModalEditor => false;

        public bool IsEnabled => true;

        /// <summary>
        /// Explicit interface implementation that exposes the base class's `Type` as the provider's
        /// `DocumentType`, so both report the same document type.
        /// </summary>
        Type IDocumentViewProvider.DocumentType => Type;

        /// <summary>
        /// Orders this type against other document types. Here it is 2, and the published OData
        /// service type is 5.
        /// </summary>
        public override float Weight => 2.0f;

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

        /// <summary>
        /// Overrides the base setting to true for this document type.
        /// </summary>
        public override bool EditNewDocument => true;

        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            // The document is cast to `IImportedWebService`. Passing any other document kind
            // throws `InvalidCastException`. The argument order follows the editor's constructor,
            // so any change there must be matched here.
            return new ConsumedWebServiceEditor((IImportedWebService)document, askForCredentialsFactory, clipboard, dialogManager, dialogs, iconManager, modelerSettingsManager, projectManager, storageUI, toolWindowManager, uiFrameworkControlFactory, wsdlCompiler, conflictStatusBarFactory);
        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            // Matches `HasModalEditor` returning false. Callers are expected to check that flag,
            // because this path always throws.
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        /// <summary>
        /// Intentionally empty hook. Nothing happens after the editor opens, for either new or
        /// existing documents.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }
    }
}
