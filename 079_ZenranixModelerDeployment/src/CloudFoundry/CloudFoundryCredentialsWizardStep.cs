/*
 * Collects the Cloud Foundry API endpoint, user name and password as the first wizard step, then
 * checks them by logging in. The constructor seeds its fields from the saved settings. The text
 * boxes read and write those fields, and the three validators block empty or malformed input. Next
 * copies the values into the shared wizard state and runs the login under a progress indicator. On
 * success it stores the returned environment, which the app selection step reads, and moves to
 * that step.
 */
using System;
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  internal class CloudFoundryCredentialsWizardStep :
    CloudFoundrySettingsWizardStep, IHasNextWizardForm
  {
    private readonly CloudFoundrySettingsWizard wizard;

    private readonly CloudFoundrySettingsWizardState state;

    private readonly ICloudFoundryConnector cloudFoundryConnector;

    private readonly IDialogs dialogs;

    private string apiEndpoint;

    private string accountUserName;

    private SecureString accountPassword;

    public CloudFoundryCredentialsWizardStep(
      [NotNull] CloudFoundrySettingsWizard wizard,
      [NotNull] CloudFoundrySettingsWizardState state,
      [NotNull] ICloudFoundryConnector cloudFoundryConnector,
      [NotNull] IDialogs dialogs)
    {
      this.wizard = wizard ?? throw new ArgumentNullException(nameof (wizard));
      this.state = state ?? throw new ArgumentNullException(nameof (state));
      this.cloudFoundryConnector = cloudFoundryConnector ?? throw new ArgumentNullException(nameof (cloudFoundryConnector));
      this.dialogs = dialogs ?? throw new ArgumentNullException(nameof (dialogs));
      // Initial values come from the persisted settings rather than from the state's ApiEndpoint,
      // AccountUserName and AccountPassword properties, which this step fills only in Next.
      this.apiEndpoint = state.Settings.ApiEndpoint;
      this.accountUserName = state.Settings.AccountUserName;
      this.accountPassword = state.Settings.AccountPassword;
    }

    protected override void CollectStepControls(IGroup grp)
    {
      grp.AddLabel("Please enter your credentials.").BoldFontStyle(true).Margin(new int?(24), new int?(0), new int?(24), new int?(6));
      // Each box binds to a field through getter and setter lambdas, so edits change only this
      // step's fields and reach the shared state when Next runs.
      grp.AddTextBox("API endpoint").Get(() => this.apiEndpoint).Set(v => this.apiEndpoint = v).Validate(new Func<Validation>(this.ValidateUrl)).Focused(true);
      grp.AddTextBox("User name").Get(() => this.accountUserName).Set(v => this.accountUserName = v).Validate(new Func<Validation>(this.ValidateUsername));
      grp.AddPasswordTextBox("Password").Get(() => this.accountPassword).Set(v => this.accountPassword = v).Validate(new Func<Validation>(this.ValidatePassword));
    }

    private Validation ValidateUrl()
    {
      // An empty or null endpoint is reported first. Otherwise the text must be a well-formed
      // absolute URI, so a bare host name without a scheme is rejected. A null result means the
      // value is valid.
      if (String.IsNullOrEmpty(this.apiEndpoint))
        return Validation.BlockingError("No API endpoint specified.");
      return !Uri.IsWellFormedUriString(this.apiEndpoint, UriKind.Absolute) ? Validation.BlockingError("API endpoint is not a valid URL.") : null;
    }

    private Validation ValidateUsername() => Validation.BlockingError(!String.IsNullOrEmpty(this.accountUserName), "No user name specified.");

    private Validation ValidatePassword() => Validation.BlockingError(!SecureStringUtil.IsNullOrEmpty(this.accountPassword), "No password specified.");

    public IWizardForm Next(bool skip)
    {
      this.state.ApiEndpoint = this.apiEndpoint;
      this.state.AccountUserName = this.accountUserName;
      this.state.AccountPassword = this.accountPassword;
      // The state is updated before the login attempt, so a failed login still leaves the entered
      // values there. On failure the error is shown and null is returned instead of a next form.
      Result<CloudFoundryEnvironment> result = ProgressUtil.Do<Result<CloudFoundryEnvironment>>("Validating credentials...", () => this.cloudFoundryConnector.Login(this.apiEndpoint, this.accountUserName, this.accountPassword));
      if (!result.Successful)
      {
        this.dialogs.Info(result.ErrorMessage);
        return null;
      }
      // The environment must be set here before the app step builds its controls, because that
      // step reads its organizations, spaces, apps and domains.
      this.state.Environment = result.Value;
      return this.wizard.SelectAppStep;
    }
  }
}
