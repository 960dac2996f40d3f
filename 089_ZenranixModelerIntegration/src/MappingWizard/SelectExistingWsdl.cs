/*
 * Wizard page for choosing an operation from a web service already imported into the project and
 * starting an import mapping for its response. The table shows a tree of the project's WSDL
 * operations and writes the picked operation into the selection field through a pointer. Next
 * walks from that operation up to its imported web service, creates the wizard's ImportMapping and
 * builds the element view model from the WSDL.
 */
using Aga.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    internal class SelectExistingWsdl : MappingWizardForm, IHasNextWizardForm
    {
        private OperationInfo selection;

        public SelectExistingWsdl(DomainModelMappingWizard wizard)
            : base(wizard)
        {
        }

        public override string Title
        {
            get
            {
                return "Existing Web Service";
            }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            IModule module = this.Wizard.Module;
            TableSpec table = GroupBaseUtil.AddTable(formSpec);
            // The tree is given controller.NextIfPossible so it can advance the wizard directly,
            // and the pointer lets the column spec read and replace the current selection.
            WebServiceViewHelper.FillColumnSpec(
                controller, 
                table, 
                PointerUtil.New(() => this.selection, v => this.selection = v),
                () => WebServiceViewHelper.GetTreeViewAdv(controller.NextIfPossible, new WsdlTreeModel(module.GetProject())));
        }

        /// <summary>
        /// Tests the wizard form, checks whether the wizard form has been completed and whether the 'Next' button has to be enabled or not.
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the 'next' button has to be enabled or not.</returns>
        public bool IsNextButtonEnabled()
        {
            // Only operations whose response element is an object type can be mapped, so any other
            // pick leaves Next disabled.
            return this.selection != null && this.selection.ResponseElement.IsObjectType;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            OperationInfo selectedOperation = this.selection;

            ServiceInfo serviceInfo = selectedOperation.Container;
            ImportedWebService importedWebService = serviceInfo.Container.Container;

            // The name joins the service identifier, the service name and the operation name
            // before being made unique; for example "Weather", "WeatherSoap" and "GetForecast"
            // give "Weather_WeatherSoap_GetForecast".
            var docName = this.Wizard.Module.GetUniqueDocumentName(ImportMappingDocumentType.Instance, importedWebService.Identifier.Name + "_" + serviceInfo.Name + "_" + selectedOperation.Name);
            this.Wizard.ImportMapping = new ImportMapping(this.Wizard.Module, docName);
            var viewModel = new ElementsViewModelGenerator().CreateFromWsdl(this.Wizard.ImportMapping, importedWebService, selectedOperation);
            return new SelectXsdElementsView(this.Wizard, viewModel);
        }
    }
}
