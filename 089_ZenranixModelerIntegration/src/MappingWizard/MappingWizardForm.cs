using JetBrains.Annotations;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    /// <summary>
    /// The parent of all forms shown inside the mapping wizard
    /// </summary>
    public abstract class MappingWizardForm : IWizardForm
    {
        /// <summary>
        /// Never null; every page reads the shared module and import mapping through this wizard
        /// instance.
        /// </summary>
        [NotNull]
        private readonly DomainModelMappingWizard wizard;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingWizardForm"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        protected MappingWizardForm(DomainModelMappingWizard wizard)
        {
            // Each page is built by the previous page's Next, passing on the same wizard, so all
            // pages share one state.
            this.wizard = wizard;
        }

        /// <summary>
        /// Gets the wizard.
        /// </summary>
        [NotNull]
        protected DomainModelMappingWizard Wizard
        {
            get { return this.wizard; }
        }

        #region IWizardForm Members

        /// <summary>
        /// An abstract property for the title. Should be established by abstract classes which subclass this one.
        /// </summary>
        [NotNull]
        public abstract string Title
        {
            // Shown as the page heading; every page returns a fixed string.
            get;
        }

        /// <summary>
        /// An off-the-shelf implementation for the 'Activate' method in the <see cref="IWizardForm"/>
        /// interface. Does nothing.
        /// </summary>
        public void Activated()
        {
            // nothing to do here
        }

        /// <summary>
        /// Collects the controls that should be put on the wizard page.
        /// </summary>
        /// <param name="formSpec">The form specification.</param>
        /// <param name="controller">The controller.</param>
        public abstract void CollectControls([NotNull] IGroup formSpec, [NotNull] WizardFormSpec controller);

        #endregion
    }
}
