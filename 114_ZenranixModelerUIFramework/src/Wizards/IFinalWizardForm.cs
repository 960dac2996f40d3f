namespace Zenranix.Modeler.UIFramework.Wizards
{
    public interface IFinalWizardForm : IWizardForm
    {
        /// <summary>
        /// Called when the wizard is finished; the return value reports the outcome to the wizard.
        /// </summary>
        bool OnFinish();
    }

    // net48 runs no default bodies of interface members: the default is an extension method.
    public static class FinalWizardFormExtensions
    {
        /// <summary>
        /// return false when finish should not be available
        /// </summary>
        public static bool IsFinishButtonEnabled(this IFinalWizardForm form) => true;
    }
}
