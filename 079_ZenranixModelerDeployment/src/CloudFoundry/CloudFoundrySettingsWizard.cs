/*
 * Hosts the three-step Cloud Foundry settings flow: credentials, app selection, and app
 * configuration. All steps share one state object built from the passed settings, and navigation
 * starts at the credentials step. Each step's Next method returns the following step through the
 * public properties. The button rules compare the current form against these steps.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  internal class CloudFoundrySettingsWizard : WizardFormSpec
  {
    /// <summary>
    /// This property is private because only the button rules here use it. The other two steps are
    /// public so the steps' Next methods can return them.
    /// </summary>
    private CloudFoundryCredentialsWizardStep CredentialsStep { get; }

    public CloudFoundrySelectAppWizardStep SelectAppStep { get; }

    public CloudFoundryConfigureAppWizardStep ConfigureAppStep { get; }

    public CloudFoundrySettingsWizard(
      [NotNull] ICloudFoundryConnector connector,
      [NotNull] Utility.Help.IHelpPageOpener helpPageOpener,
      [NotNull] Utility.IDialogs dialogs,
      [NotNull] CloudFoundrySettings settings)
    {
      if (connector == null)
        throw new ArgumentNullException(nameof (connector));
      if (helpPageOpener == null)
        throw new ArgumentNullException(nameof (helpPageOpener));
      if (dialogs == null)
        throw new ArgumentNullException(nameof (dialogs));
      if (settings == null)
        throw new ArgumentNullException(nameof (settings));
      CloudFoundrySettingsWizardState state = new CloudFoundrySettingsWizardState(settings);
      this.CredentialsStep = new CloudFoundryCredentialsWizardStep(this, state, connector, dialogs);
      this.SelectAppStep = new CloudFoundrySelectAppWizardStep(this, state, connector);
      this.ConfigureAppStep = new CloudFoundryConfigureAppWizardStep(helpPageOpener, state);
      this.SetForm(this.CredentialsStep);
    }

    public override int Width => 666;

    public override bool UseWidthForClientWidth => true;

    /// <summary>
    /// No Back button on the first step, Next everywhere except the configuration step, and Finish
    /// only on that step.
    /// </summary>
    protected override bool HasBackButton => this.CurrentWizardForm != this.CredentialsStep;

    protected override bool HasNextButton => this.CurrentWizardForm != this.ConfigureAppStep;

    protected override bool HasFinishButton => this.CurrentWizardForm == this.ConfigureAppStep;

    public override string HelpPageName => "edit-cloud-foundry-settings-dialog";
  }
}
