/*
 * Wizard page for choosing an operation of a web service that is being newly imported; it reuses
 * SelectOperation and only supplies its own title and a tree model built from the given service's
 * WSDL description.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.View
{
    internal class SelectNewOperation : SelectOperation
    {
        public IImportedWebService ImportedWebService { get; private set; }

        public SelectNewOperation(DomainModelMappingWizard wizard, IImportedWebService importedWebService, 
            IIconManager iconManager, IImportMappingDocumentType importMappingDocumentType) 
            : base(wizard, iconManager, importMappingDocumentType)
        {
            ImportedWebService = importedWebService;
        }

        public override string Title
        {
            get { return "New Web Service Operation"; }
        }

        protected override WsdlTreeModel TreeModel
        {
            get
            {
                // A new WsdlTreeModel is built on every read, from the service's project and WSDL
                // description.
                return new WsdlTreeModel(IconManager, ImportedWebService.GetProject(), ImportedWebService.WsdlDescription);
            }
        }
    }
}
