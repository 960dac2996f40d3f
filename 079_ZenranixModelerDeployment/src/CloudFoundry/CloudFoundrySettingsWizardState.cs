/*
 * Carries values between the wizard steps: the original settings, the checked credentials and the
 * login environment, the chosen organization, space and app, and the buildpack.
 */
using System;
using System.Security;
using Zenranix.Common;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  internal class CloudFoundrySettingsWizardState
  {
    public CloudFoundrySettingsWizardState([NotNull] CloudFoundrySettings settings)
    {
      this.Settings = settings ?? throw new ArgumentNullException(nameof (settings));
      // The buildpack starts from the saved name with a fixed default location. The app step uses
      // that default for its Default option and keeps it when it replaces this value.
      this.Buildpack = new CloudFoundryBuildpack(settings.Buildpack, "https://github.com/zenranix/cf-zenranix-buildpack");
    }

    public CloudFoundrySettings Settings { get; }

    public string ApiEndpoint { get; set; }

    public string AccountUserName { get; set; }

    public SecureString AccountPassword { get; set; }

    public CloudFoundryEnvironment Environment { get; set; }

    public string SpaceName { get; set; }

    public string OrganizationName { get; set; }

    public string AppName { get; set; }

    public bool IsAppNew { get; set; }

    public CloudFoundryBuildpack Buildpack { get; set; }
  }
}
