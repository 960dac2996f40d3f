using System.Security;
using Newtonsoft.Json;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  /// <summary>
  /// Where and as whom the app is pushed to Cloud Foundry: the API endpoint, the account, the
  /// organization, space and app, and the buildpack (empty for auto discovery). Kept with the
  /// user's settings of the project; the password is stored encrypted for the current user.
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class CloudFoundrySettings : ProjectUserSettingsPartBase<CloudFoundrySettings>
  {
    [JsonProperty]
    public string ApiEndpoint { get; set; }

    [JsonProperty]
    public string AccountUserName { get; set; }

    public SecureString AccountPassword { get; set; }

    [JsonProperty]
    public string Organization { get; set; }

    [JsonProperty]
    public string Space { get; set; }

    [JsonProperty]
    public string App { get; set; }

    [JsonProperty]
    public string Buildpack { get; set; }

    [JsonProperty]
    private string EncryptedAccountPassword
    {
      get => this.AccountPassword == null ? "" : CredentialProtection.Encrypt(this.AccountPassword);
      set => this.AccountPassword = string.IsNullOrEmpty(value) ? null : CredentialProtection.DecryptToSecureString(value);
    }

    /// <summary>
    /// Whether everything a push needs is set; the buildpack may stay empty.
    /// </summary>
    public bool IsComplete =>
      !string.IsNullOrEmpty(this.ApiEndpoint)
      && !string.IsNullOrEmpty(this.AccountUserName)
      && !SecureStringUtil.IsNullOrEmpty(this.AccountPassword)
      && !string.IsNullOrEmpty(this.Organization)
      && !string.IsNullOrEmpty(this.Space)
      && !string.IsNullOrEmpty(this.App);
  }

  [Service]
  public class CloudFoundrySettingsFactory : IProjectUserSettingsPartFactory
  {
    public IProjectUserSettingsPart Create()
    {
      return new CloudFoundrySettings();
    }
  }

  /// <summary>
  /// The Cloud Foundry settings of the open project; none while no project is open.
  /// </summary>
  [Service]
  internal class CloudFoundrySettingsManager : ICloudFoundrySettingsManager
  {
    private readonly IProjectManager projectManager;
    private readonly IProjectUserSettingsManager projectUserSettingsManager;

    public CloudFoundrySettingsManager(IProjectManager projectManager, IProjectUserSettingsManager projectUserSettingsManager)
    {
      this.projectManager = projectManager;
      this.projectUserSettingsManager = projectUserSettingsManager;
    }

    public CloudFoundrySettings GetCloudFoundrySettings()
    {
      var project = this.projectManager.Project;
      return project == null ? null : this.projectUserSettingsManager.GetPart<CloudFoundrySettings>(project);
    }

    public void SaveCloudFoundrySettings()
    {
      this.projectUserSettingsManager.SaveSettings();
    }
  }
}
