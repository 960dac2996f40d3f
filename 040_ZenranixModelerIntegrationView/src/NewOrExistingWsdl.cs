/*
 * Serves as the branch page of the web-service path. A two-option radio control bound to newWsdl
 * decides whether Next asks the wizard's FormFactory for a NewWsdl page or for a page that lists
 * operations of existing services.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.View
{
    internal class NewOrExistingWsdl : MappingWizardForm, IHasNextWizardForm
    {
        /// <summary>
        /// Starts as true, so the first option is preselected and Next leads to a new service
        /// unless the user switches.
        /// </summary>
        private bool newWsdl = true;

        public NewOrExistingWsdl(DomainModelMappingWizard wizard) : base(wizard) { }

        public override string Title => "Import Web Service";

        public override void CollectControls(IGroup grp, WizardFormSpec controller)
        {
            grp.AddLabel("Do you want to import a new web service or choose an operation from an existing one?");
            grp.AddRadioButtonsBool("newOrExistingWsdl", @"Create new imported web service", @"Use existing web service", true).Get(() => newWsdl).Set(v => newWsdl = v).ShowLabel(false);
        }

        public bool IsNextButtonEnabled() => true;

        public bool Skip() => false;

        public IWizardForm Next(bool skip)
        {
            // True leads to entering a new WSDL; false leads to picking from web services already
            // in the project.
            return newWsdl ? Wizard.FormFactory.CreateNewWsdl() : Wizard.FormFactory.CreateSelectExistingOperation();
        }
    }
}
