/*
 * Serves as the base for the wizard's pages: it keeps the owning DomainModelMappingWizard for
 * FormFactory and Module access, leaves Title and CollectControls to each page, and does nothing
 * on Activated.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.View
{
    internal abstract class MappingWizardForm : IWizardForm
    {
        protected MappingWizardForm(DomainModelMappingWizard wizard)
        {
            this.Wizard = wizard;
        }

        public abstract string Title { get; }

        protected DomainModelMappingWizard Wizard { get; }

        public abstract void CollectControls(IGroup formSpec, WizardFormSpec controller);

        public void Activated() { }
    }
}
