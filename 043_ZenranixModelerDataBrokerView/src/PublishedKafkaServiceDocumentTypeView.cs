/*
 * Defines how published Kafka service documents appear, are created and open in the modeler. Like
 * the consumed view, it supplies icons, the shared Services category and a weight, and hides the
 * type unless the broker feature flag is on. Documents open only in a tabbed editor built from the
 * injected services. New documents also get their ServiceName copied from the document name right
 * after the base view creates them.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.DataBroker.View
{
     [Service]
    public class PublishedKafkaServiceDocumentTypeView : NamedDocumentTypeView<PublishedKafkaService>, IDocumentViewProvider
    {
        private readonly IMetadataExporter metadataExporter;
        private readonly IDialogs dialogs;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public PublishedKafkaServiceDocumentTypeView(IDialogs dialogs, IMetadataExporter metadataExporter,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.dialogs = dialogs;
            this.metadataExporter = metadataExporter;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        #region IDocumentViewProvider Members

        public Type DocumentType
        {
            get { return base.Type; }
        }

        public override Eto.Drawing.Image EtoIcon
        {
            get { return EtoIcons.KafkaService;}
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.KafkaService;}
        }

        public bool HasModalEditor
        {
            get { return false; }
        }

        /// <summary>
        /// Throws on every call, and HasModalEditor reports false to match.
        /// </summary>
        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }

        public bool IsEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Casts to PublishedKafkaService, so a document of another type throws
        /// InvalidCastException. Unlike the consumed view, no icon, popup or broker services are
        /// passed to the editor.
        /// </summary>
        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            return new PublishedKafkaServiceEditor(this.dialogs, this.metadataExporter, this.projectManager, this.storageUI, this.toolWindowManager, this.clipboard, this.modelerSettingsManager,
                uiFrameworkControlFactory, conflictStatusBarFactory, (PublishedKafkaService) document);
        }
        #endregion
        /// <summary>
        /// Lets the base view create and name the document, then copies the name into ServiceName;
        /// a document named "Orders" gets ServiceName "Orders". When the base returns no value,
        /// that empty option is returned and nothing is copied.
        /// </summary>
        protected override Option<PublishedKafkaService> CreateDocument(IFolder container, string suggestedName = null)
        {
            var publishedKafkaServiceOption = base.CreateDocument(container, suggestedName);
            if (publishedKafkaServiceOption.HasValue)
            {
                publishedKafkaServiceOption.Value.ServiceName = publishedKafkaServiceOption.Value.Name;
            }

            return publishedKafkaServiceOption;
        }

        /// <summary>
        /// Uses the same category, 0.4 weight and feature-flag visibility as the consumed Kafka
        /// view, so both types are grouped together and shown or hidden together.
        /// </summary>
        public override INamedDocumentCategory Category => KafkaPlugin.SERVICES;
        public override float Weight => 0.4f;
        public override bool Visible => BrokerFeatureFlags.EnableBroker;
    }
}
