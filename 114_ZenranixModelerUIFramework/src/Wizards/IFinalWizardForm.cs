namespace Zenranix.Modeler.UIFramework.Wizards
{
    public interface IFinalWizardForm : IWizardForm
    {
        /// <summary>
        /// Called when the wizard is finished; the return value reports the outcome to the wizard.
        /// </summary>
        bool OnFinish();

        /// <summary>
        /// return false when finish should not be available
        /// </summary>
        bool IsFinishButtonEnabled() => true;
    }
}
