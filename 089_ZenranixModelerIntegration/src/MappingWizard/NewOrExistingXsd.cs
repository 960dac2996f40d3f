/*
 * First page of the XML schema branch of the mapping wizard. It asks whether to create a new
 * schema or reuse an existing one, and turns the answer into the next form. The radio buttons read
 * and write the newXsd field through the Get/Set lambdas. Next branches on that field to build
 * either a NewXsd or a SelectExistingXsd form for the same wizard.
 */
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    internal class NewOrExistingXsd : MappingWizardForm, IHasNextWizardForm
    {
        /// <summary>
        /// Starts out as creating a new schema until the user picks otherwise.
        /// </summary>
        private bool newXsd = true;
        public NewOrExistingXsd(DomainModelMappingWizard wizard) : base(wizard)
        {
        }

        public override string Title
        {
            get
            {
                return "Import XML Schema";
            }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            GroupBaseUtil.AddLabel(formSpec, "An XML schema definition (XSD) is needed for importing the contents of an XML file. Do you want to create a new XML schema or use an existing one?");
            GroupBaseUtil.AddRadioButtonsBool(formSpec, "Choice", "Create new XML schema", "Use existing XML schema", true).Get(() => this.newXsd).Set(v => this.newXsd = v).ShowLabel(false);
        }

        /// <summary>
        /// Also tests the given first form (well, in this case, itself)
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the 'next' button has to be enabled or not.</returns>
        public bool IsNextButtonEnabled()
        {
            return true;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            if (!newXsd)
            {
                return new SelectExistingXsd(Wizard);
            }

            return new NewXsd(Wizard);
        }
    }
}
