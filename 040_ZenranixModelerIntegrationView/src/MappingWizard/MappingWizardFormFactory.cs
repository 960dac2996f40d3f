/*
 * Builds the individual pages of the domain model mapping wizard. Each page gets the same wizard
 * instance that was passed to the constructor, plus only the services that page needs. Pages that
 * depend on something chosen at run time, such as an XSD view model, an element node, an imported
 * web service or a schema, receive it as a method argument. Every call creates a new page, and the
 * factory keeps no state apart from the injected references.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.MappingWizard
{
    internal class MappingWizardFormFactory
    {
        /// <summary>
        /// Shared by every page this factory creates, so all the pages work against one wizard.
        /// </summary>
        private readonly DomainModelMappingWizard wizard;
        private readonly ImportedWebServiceDocumentType importedWebServiceDocumentType;
        private readonly IAskForCredentialsFactory askForCredentialsFactory;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IIconManager iconManager;
        private readonly IImportMappingDocumentType importMappingDocumentType;
        private readonly IWsdlCompiler wsdlCompiler;
        private readonly IMxXmlSchemaDocumentType mxXmlSchemaDocumentType;

        public MappingWizardFormFactory(
            DomainModelMappingWizard wizard,
            ImportedWebServiceDocumentType importedWebServiceDocumentType,
            IAskForCredentialsFactory askForCredentialsFactory,
            IDialogManager dialogManager,
            IDialogs dialogs,
            IIconManager iconManager,
            IImportMappingDocumentType importMappingDocumentType,
            IMxXmlSchemaDocumentType mxXmlSchemaDocumentType,
            IWsdlCompiler wsdlCompiler
        )
        {
            this.wizard = wizard;
            this.importedWebServiceDocumentType = importedWebServiceDocumentType;
            this.askForCredentialsFactory = askForCredentialsFactory;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.iconManager = iconManager;
            this.importMappingDocumentType = importMappingDocumentType;
            this.mxXmlSchemaDocumentType = mxXmlSchemaDocumentType;
            this.wsdlCompiler = wsdlCompiler;
        }

        public NewOrExistingWsdl CreateNewOrExistingWsdl()
        {
            return new NewOrExistingWsdl(wizard);
        }

        public NewOrExistingXsd CreateNewOrExistingXsd()
        {
            return new NewOrExistingXsd(wizard);
        }

        public NewWsdl CreateNewWsdl()
        {
            // The new WSDL page needs the most services: credentials, dialogs and the WSDL
            // compiler, in addition to the web service document type.
            return new NewWsdl(wizard, importedWebServiceDocumentType, askForCredentialsFactory, dialogManager,
                dialogs, wsdlCompiler);
        }

        public NewXsd CreateNewXsd()
        {
            return new NewXsd(wizard, importMappingDocumentType, mxXmlSchemaDocumentType);
        }

        public SelectElementsView CreateSelectElementsView(SelectXsdElementsViewModel selectXsdElementsViewModel)
        {
            // The view model comes from the caller, so the page shows the element selection that
            // was prepared for it.
            return new SelectElementsView(wizard, selectXsdElementsViewModel);
        }

        public SelectExistingOperation CreateSelectExistingOperation()
        {
            return new SelectExistingOperation(wizard, iconManager, importMappingDocumentType);
        }

        public SelectExistingXsd CreateSelectExistingXsd()
        {
            return new SelectExistingXsd(wizard, importMappingDocumentType);
        }

        public SelectIcon CreateSelectIcon(ElementNode elementNode)
        {
            // The element node is the one whose icon the page lets the user choose.
            return new SelectIcon(wizard, elementNode);
        }

        public SelectNewOperation CreateSelectNewOperation(IImportedWebService importedWebService)
        {
            // The imported web service supplies the operations that this page lets the user pick
            // from.
            return new SelectNewOperation(wizard, importedWebService, iconManager, importMappingDocumentType);
        }

        public SelectXsdRootElement CreateSelectXsdRootElement(MxXmlSchema xmlSchema)
        {
            // The schema comes from the earlier step, and the page shows its root elements.
            return new SelectXsdRootElement(wizard, xmlSchema, importMappingDocumentType);
        }

        public WsdlOrXsd CreateWsdlOrXsd()
        {
            return new WsdlOrXsd(wizard);
        }
    }
}
