/*
 * Adds one toolbar button to the domain model editor that opens the mapping wizard for importing a
 * web service or XML file. The provider is registered as a service. Every dependency it receives
 * is stored only so it can be passed to each new `DomainModelMappingWizard`. `Populate` builds the
 * button. Each click then calls `ShowMappingWizard`, which creates a new wizard and shows it as a
 * dialog.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    internal class DomainModelMappingWizardToolBarItemProvider : IDomainModelToolBarItemsProvider
    {
        private readonly ImportedWebServiceDocumentType importedWebServiceDocumentType;
        private readonly IAskForCredentialsFactory askForCredentialsFactory;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IIconManager iconManager;
        private readonly IImportMappingDocumentType importMappingDocumentType;
        private readonly IMxXmlSchemaDocumentType mxXmlSchemaDocumentType;
        private readonly IWsdlCompiler wsdlCompiler;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public DomainModelMappingWizardToolBarItemProvider(
            ImportedWebServiceDocumentType importedWebServiceDocumentType,
            IAskForCredentialsFactory askForCredentialsFactory,
            IDialogManager dialogManager,
            IDialogs dialogs,
            IIconManager iconManager,
            IImportMappingDocumentType importMappingDocumentType,
            IMxXmlSchemaDocumentType mxXmlSchemaDocumentType,
            IWsdlCompiler wsdlCompiler,
            IAnalyticsEventManager analyticsEventManager)
        {
            this.importedWebServiceDocumentType = importedWebServiceDocumentType;
            this.askForCredentialsFactory = askForCredentialsFactory;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.iconManager = iconManager;
            this.importMappingDocumentType = importMappingDocumentType;
            this.mxXmlSchemaDocumentType = mxXmlSchemaDocumentType;
            this.wsdlCompiler = wsdlCompiler;
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// Weight that places this provider relative to other `IDomainModelToolBarItemsProvider`
        /// instances.
        /// </summary>
        public float Weight => 10.0f;

        public void Populate(IToolBar toolBar, IModule module)
        {
            // The click handler captures `module`, so the wizard always targets the module the
            // toolbar was populated for.
            var button = toolBar.AddButton(Theming.EtoIcons.Web, () => ShowMappingWizard(module), "Import web service/XML file...");
            // `IsEditable` is read only once, when the button is added. A later change in the
            // module's editability does not update the button unless `Populate` runs again.
            button.Enabled = module.IsEditable;
        }

        private void ShowMappingWizard(IModule module)
        {
            // A new wizard is built on every click, so no wizard state carries over between
            // imports.
            var wizard = new DomainModelMappingWizard(module, importedWebServiceDocumentType, askForCredentialsFactory, dialogManager, dialogs,
                iconManager, importMappingDocumentType, mxXmlSchemaDocumentType, wsdlCompiler, analyticsEventManager);
            // `ShowDialog` blocks until the wizard is closed.
            wizard.ShowDialog();
        }
    }
}
