/*
 * Supplies the tabbed editor view for message definition collection documents and files them under
 * the page resources category with the image collection icon. The constructor only stores the
 * injected services. CreateTabbedEditor passes every one of them, together with the document, to a
 * new editor. The view offers no modal editor and does nothing after an editor opens. It does not
 * override Visible, so the base view decides whether this document type is shown.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Integration.View.DocumentTypeViews
{
    [Service]
    internal class MessageDefinitionCollectionDocumentTypeView : NamedDocumentTypeView<MessageDefinitionCollection>,
        IDocumentViewProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IDialogManager dialogManager;
        private readonly IDocumentTypeRegistry documentTypeRegistry;
        private readonly IUsageFinder usageFinder;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public MessageDefinitionCollectionDocumentTypeView(IProjectManager projectManager, IStorageUI storageUI,
            IToolWindowManager toolWindowManager, IClipboard clipboard, 
            IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory,
            IDialogManager dialogManager, IDocumentTypeRegistry documentTypeRegistry, IUsageFinder usageFinder, IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.dialogManager = dialogManager;
            this.documentTypeRegistry = documentTypeRegistry;
            this.usageFinder = usageFinder;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        /// <summary>
        /// The explicit interface member hands back the base view's Type, so the provider and the
        /// view report the same document type.
        /// </summary>
        Type IDocumentViewProvider.DocumentType => Type;

        /// <summary>
        /// Keeps callers away from CreateModalEditor, which throws for this tabbed-only document
        /// type.
        /// </summary>
        public bool HasModalEditor => false;

        /// <summary>
        /// Places the type in the page resources category, which comes from the document type
        /// registry and not from the integration plugin.
        /// </summary>
        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.ImageCollection;

        public override System.Drawing.Image Icon => Icons.ImageCollection;

        public bool IsEnabled => true;

        /// <summary>
        /// Left empty because a newly opened collection needs no extra dialog.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        /// <summary>
        /// The cast throws if the document is not a MessageDefinitionCollection. The editor
        /// receives all ten stored services in a fixed order.
        /// </summary>
        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            return new MessageDefinitionCollectionEditor((MessageDefinitionCollection) document, this.projectManager, this.storageUI, this.toolWindowManager, 
                this.clipboard, this.modelerSettingsManager, this.uiFrameworkControlFactory, this.dialogManager, this.documentTypeRegistry, this.usageFinder, this.conflictStatusBarFactory);
        }
    }
}
