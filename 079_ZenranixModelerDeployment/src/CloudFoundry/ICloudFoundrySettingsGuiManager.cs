namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    /// <summary>
    /// Checks and edits the Cloud Foundry settings, possibly through dialogs.
    /// </summary>
    public interface ICloudFoundrySettingsGuiManager
    {
        /// <summary>
        /// May open a dialog and block UI thread until dialog is complete.
        /// If interaction was cancelled, result is <code>false</code>.
        /// </summary>
        /// <returns>
        /// <code>true</code> when the settings are complete, <code>false</code> otherwise.
        /// </returns>
        bool EnsureSettingsComplete();

        /// <summary>
        /// Tells if the preconditions to Cloud Foundry initialization are satisfied.
        /// </summary>
        bool IsSettingsComplete();

        /// <summary>
        /// May block on a dialog in the same way as EnsureSettingsComplete.
        /// </summary>
        bool EditSettings();
    }
}
