/*
 * Serves as the branch page of the XML path. A radio control bound to newXsd decides whether Next
 * asks the FormFactory for the new-schema page or for the existing-schema page.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.View
{
    internal class NewOrExistingXsd : MappingWizardForm, IHasNextWizardForm
    {
        /// <summary>
        /// Defaults to true, so without any click Next goes to NewXsd.
        /// </summary>
        private bool newXsd = true;

        public NewOrExistingXsd(DomainModelMappingWizard wizard) : base(wizard) { }

        public override string Title => "Import XML Schema";

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("An XML schema definition (XSD) is needed for importing the contents of an XML file. Do you want to create a new XML schema or use an existing one?");

            formSpec.AddRadioButtonsBool("Choice", "Create new XML schema", @"Use existing XML schema", true).Get(() => newXsd).Set(v => newXsd = v).ShowLabel(false);
        }

        public bool IsNextButtonEnabled() => true;

        public bool Skip() => false;

        /// <summary>
        /// The choice only matters here. The page itself never disables Next and is never skipped.
        /// </summary>
        public IWizardForm Next(bool skip) => newXsd ? Wizard.FormFactory.CreateNewXsd() : Wizard.FormFactory.CreateSelectExistingXsd();
    }
}
