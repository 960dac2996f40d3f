/*
 * Supplies the editor view for consumed OData service documents and shows that document type only
 * to users with access on the authorization manager. The constructor stores the injected services,
 * subscribes to access changes and sets the starting visibility. Opening a document builds a
 * tabbed editor that receives most of these services. For a newly created document, the metadata
 * editor is also shown after the tab opens. Modal editing is not supported.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration.View.Rest;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DocumentTypeViews
{
    [Service]
    public class ConsumedODataServiceDocumentTypeView : NamedDocumentTypeView<ConsumedODataService>, IDocumentViewProvider
    {
        private readonly IClipboard clipboard;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;
        private readonly IDataHubAuthorizationManager dataHubAuthorizationManager;
        private readonly IDialogs dialogs;
        private readonly IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IPopupManager popupManager;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;

        public ConsumedODataServiceDocumentTypeView(
            IClipboard clipboard,
            IConflictStatusBarFactory conflictStatusBarFactory,
            IDataHubAuthorizationManager dataHubAuthorizationManager,
            IDialogs dialogs,
            IIconManager iconManager,
            IModelerSettingsManager modelerSettingsManager,
            IPopupManager popupManager,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory
        )
        {
            this.clipboard = clipboard;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
            this.dataHubAuthorizationManager = dataHubAuthorizationManager;
            this.dialogs = dialogs;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.popupManager = popupManager;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;

            // Visibility follows later access changes. It starts from the access held at
            // construction.
            this.dataHubAuthorizationManager.AccessChanged += UpdateVisibility;
            UpdateVisibility();
        }

        public override System.Drawing.Image Icon
        {
            get
            {
                return Icons.ConsumedODataService;
            }
        }

        public override Eto.Drawing.Image EtoIcon
        {
            get
            {
                return EtoIcons.ConsumedODataService;
            }
        }

        /// <summary>
        /// Stays false because the document opens in a tab; callers that check this flag never
        /// reach CreateModalEditor, which throws.
        /// </summary>
        public bool HasModalEditor => false;

        public bool IsEnabled => true;

        Type IDocumentViewProvider.DocumentType => Type;

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

        public override float Weight => 0;
        /// <summary>
        /// Refreshed only by UpdateVisibility, which runs once from the constructor and again on
        /// each AccessChanged event.
        /// </summary>
        private bool visible;
        public override bool Visible => this.visible;

        /// <summary>
        /// The cast throws InvalidCastException for any document that is not a
        /// ConsumedODataService, so only documents of this view's type may be passed in.
        /// </summary>
        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            return new ConsumedODataServiceEditor((ConsumedODataService) document, projectManager, storageUI,
                toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, dialogs, iconManager,
                popupManager, conflictStatusBarFactory
            );
        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            // Reached only if a caller ignores HasModalEditor being false.
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        public void AfterEditorOpened(IDocument document, bool isNew)
        {
            // Existing documents open as a plain tab; only a brand-new document goes on to show
            // the metadata editor.
            if (!isNew)
            {
                return;
            }
            RestServiceViews.ShowConsumedODataServiceMetadataEditor((ConsumedODataService) document);
        }

        /// <summary>
        /// Copies HasAccess at the moment of the call, so Visible reads this cached value and does
        /// not query the manager each time.
        /// </summary>
        private void UpdateVisibility() => this.visible = this.dataHubAuthorizationManager.HasAccess;
    }
}
