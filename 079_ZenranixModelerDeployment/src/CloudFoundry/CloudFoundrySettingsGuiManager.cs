/*
 * Opens the Cloud Foundry settings wizard when needed and persists the result.
 * EnsureSettingsComplete skips the dialog when the stored settings are already complete. Otherwise
 * it falls back to EditSettings and returns its boolean result.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  [Service]
  internal class CloudFoundrySettingsGuiManager : ICloudFoundrySettingsGuiManager
  {
    private readonly ICloudFoundrySettingsManager cloudFoundrySettingsManager;
    private readonly ICloudFoundryConnector connector;
    private readonly Utility.Help.IHelpPageOpener helpPageOpener;
    private readonly Utility.IDialogs dialogs;

    public CloudFoundrySettingsGuiManager(
      [NotNull] ICloudFoundrySettingsManager cloudFoundrySettingsManager,
      [NotNull] ICloudFoundryConnector connector,
      [NotNull] Utility.Help.IHelpPageOpener helpPageOpener,
      [NotNull] Utility.IDialogs dialogs)
    {
      this.cloudFoundrySettingsManager = cloudFoundrySettingsManager ?? throw new ArgumentNullException(nameof (cloudFoundrySettingsManager));
      this.connector = connector ?? throw new ArgumentNullException(nameof (connector));
      this.helpPageOpener = helpPageOpener ?? throw new ArgumentNullException(nameof (helpPageOpener));
      this.dialogs = dialogs ?? throw new ArgumentNullException(nameof (dialogs));
    }

    public bool EnsureSettingsComplete()
    {
      if (this.IsSettingsComplete())
        return true;
      return this.EditSettings();
    }

    /// <summary>
    /// A missing settings object counts as incomplete.
    /// </summary>
    public bool IsSettingsComplete() => this.cloudFoundrySettingsManager.GetCloudFoundrySettings()?.IsComplete ?? false;

    public bool EditSettings()
    {
      CloudFoundrySettings frameworkSettings = this.cloudFoundrySettingsManager.GetCloudFoundrySettings();
      // Saving happens only when the dialog returns true; a cancelled wizard returns false and
      // nothing is saved. The wizard receives the settings object returned by the manager, not a
      // copy made here.
      if (!UIFramework.DialogUtils.ShowDialog(new CloudFoundrySettingsWizard(this.connector, this.helpPageOpener, this.dialogs, frameworkSettings)))
        return false;
      this.cloudFoundrySettingsManager.SaveCloudFoundrySettings();
      return true;
    }
  }
}
