using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    /// <summary>
    /// First page of the web service branch; it only routes to the new or existing WSDL page and
    /// creates nothing.
    /// </summary>
    internal class NewOrExistingWsdl : MappingWizardForm, IHasNextWizardForm
    {
        /// <summary>
        /// Defaults to true so the "Create new" choice is preselected and Next works without any
        /// user input.
        /// </summary>
        private bool newWsdl = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewOrExistingWsdl"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        public NewOrExistingWsdl(DomainModelMappingWizard wizard) : base(wizard)
        {
        }

        #region IHasNextWizardForm Members

        public override string Title
        {
            get
            {
                return "Import Web Service";
            }
        }

        public override void CollectControls(IGroup grp, WizardFormSpec controller)
        {
            GroupBaseUtil.AddLabel(grp, "Do you want to import a new web service or choose an operation from an existing one?");
            // The radio buttons write straight into newWsdl; Next reads it later, so the choice
            // holds until the page is left.
            GroupBaseUtil.AddRadioButtonsBool(grp, "newOrExistingWsdl", "Create new imported web service", "Use existing web service", true).Get(() => this.newWsdl).Set(v => this.newWsdl = v).ShowLabel(false);
        }

        /// <summary>
        /// Also tests the given first form (well, in this case, itself)
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the 'next' button has to be enabled or not.</returns>
        public bool IsNextButtonEnabled()
        {
            // A boolean choice always has a value, so there is nothing to validate.
            return true;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            // false means "Use existing web service"; any other state leads to the new WSDL page.
            if (!newWsdl)
            {
                return new SelectExistingWsdl(Wizard);
            }

            return new NewWsdl(Wizard);
        }

        #endregion
    }
}
