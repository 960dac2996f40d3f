/*
 * Reuses the SelectOperation page for operations of web services already in the project. Each read
 * of TreeModel builds a new WsdlTreeModel from IconManager and the module's project.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.View
{
    internal class SelectExistingOperation : SelectOperation
    {
        public SelectExistingOperation(DomainModelMappingWizard wizard, IIconManager iconManager, IImportMappingDocumentType importMappingDocumentType) : base(wizard, iconManager, importMappingDocumentType) { }

        public override string Title => "Existing Web Service";

        protected override WsdlTreeModel TreeModel => new WsdlTreeModel(IconManager, Wizard.Module.GetProject());
    }
}
