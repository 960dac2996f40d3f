/*
 * Defines how consumed Kafka service documents appear and open in the modeler. The view supplies
 * the document type, icons, category and sort weight, and shows the type only when the broker
 * feature flag is on. Documents open in a tabbed editor rather than a modal one. The services kept
 * in fields are handed unchanged to each ConsumedKafkaServiceEditor that CreateTabbedEditor
 * builds.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.SchemaDiffer;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.DataBroker.View
{
     [Service]
    public class ConsumedKafkaServiceDocumentTypeView : NamedDocumentTypeView<ConsumedKafkaService>, IDocumentViewProvider
    {
        private readonly IDialogs dialogs;
        private readonly IPopupManager popupManager;
        private readonly IMetadataExporter metadataExporter;
        private readonly IIconManager iconManager;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;
        private readonly IBrokerServiceViews brokerServiceViews;

        public ConsumedKafkaServiceDocumentTypeView(IDialogs dialogs, IMetadataExporter metadataExporter,
            IIconManager iconManager,IPopupManager popupManager,
            IBrokerServiceViews brokerServiceViews, ILogManager logManager,
            IDataHubDataManager dataHubDataManager, IODataMetadataReader oDataMetadataReader,
            ISchemaDiffer schemaDiffer,ISignInManager signInManager,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IConflictStatusBarFactory conflictStatusBarFactory)
        {

            this.dialogs = dialogs;
            this.iconManager = iconManager;
            this.popupManager = popupManager;
            this.brokerServiceViews = brokerServiceViews;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
            this.metadataExporter = metadataExporter;
        }

        /// <summary>
        /// The document is cast to ConsumedKafkaService, so a document of another type throws
        /// InvalidCastException. Each call creates a new editor that shares the injected services.
        /// </summary>
        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            return new ConsumedKafkaServiceEditor(this.dialogs, this.metadataExporter, this.iconManager, this.popupManager, brokerServiceViews, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory, (ConsumedKafkaService) document);
        }

        #region IDocumentViewProvider Members

        /// <summary>
        /// Reports the type held by the NamedDocumentTypeView base as this provider's document
        /// type.
        /// </summary>
        public Type DocumentType
        {
            get { return base.Type; }
        }

        /// <summary>
        /// Both icon properties return the KafkaService entries, the same ones the published Kafka
        /// view returns, so consumed and published services share one icon.
        /// </summary>
        public override Eto.Drawing.Image EtoIcon
        {
            get { return EtoIcons.KafkaService;}
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.KafkaService;}
        }

        /// <summary>
        /// Kept false to match CreateModalEditor, which throws instead of building a modal editor.
        /// </summary>
        public bool HasModalEditor
        {
            get { return false; }
        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        /// <summary>
        /// No extra work is done after the editor opens, whether or not the document is new.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }

        public bool IsEnabled
        {
            get { return true; }
        }
        #endregion

        /// <summary>
        /// Uses the Services category and 0.4 weight, both shared with published Kafka services.
        /// Visible reads BrokerFeatureFlags.EnableBroker on every access, so the type's visibility
        /// follows that flag's current value.
        /// </summary>
        public override INamedDocumentCategory Category => KafkaPlugin.SERVICES;
        public override float Weight => 0.4f;
        public override bool Visible => BrokerFeatureFlags.EnableBroker;
    }
}
