using Zenranix.Common;
using Zenranix.Modeler.Controls.Windows;

namespace Zenranix.Modeler.UIFramework.Wizards
{
    public interface IHasNextWizardForm : IWizardForm
    {
        /// <summary>
        /// Returns true when this page should be skipped and Next called with skip set to true.
        /// </summary>
        bool Skip();

        /// <param name="skip">Passing skip indicates wether or not the Next method call is a result of the Skip method
        /// being called (skip = true), showing the UI, or the user pressing the next button on an invisible wizard page
        /// (skip = false).</param>
        [CanBeNull]
        IWizardForm Next(bool skip);

        /// <summary>
        /// Checked to enable or disable the Next button.
        /// </summary>
        bool IsNextButtonEnabled();
    }

    /// <summary>
    /// Base page of a wizard. IHasNextWizardForm adds navigation to a following page.
    /// </summary>
    public interface IWizardForm
    {
        string Title { get; }

        /// <summary>
        /// controller is the wizard that hosts the page.
        /// </summary>
        void CollectControls(IGroup grp, WizardFormSpec controller);
    }
}
