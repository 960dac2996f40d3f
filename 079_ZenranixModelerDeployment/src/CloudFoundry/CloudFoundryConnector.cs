/*
 * Drives Cloud Foundry by running a Java client jar from the tools folder with the open project's
 * Java runtime. Each operation serializes a JSON payload to the process's standard input,
 * deserializes standard output into CloudFoundryConnectorResult, and maps its Status to a Result.
 * Login returns the organizations and domains found, Create creates an app from explicit values,
 * and Push uses stored settings plus the project's admin password. ExecuteCommand reads the
 * project's runtime settings, so all three need an open project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security;

#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  [Service(new Type[] {typeof (ICloudFoundryConnector)})]
  internal class CloudFoundryConnector : ICloudFoundryConnector
  {
    // Shared by all instances; receives whatever the client writes to standard error.
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    private readonly ICloudFoundrySettingsManager cloudFoundrySettingsManager;
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IProcessRunner processRunner;
    private readonly IProjectManager projectManager;
    private readonly IJavaLocationProvider javaLocationProvider;

    public CloudFoundryConnector(
      ICloudFoundrySettingsManager cloudFoundrySettingsManager,
      IModelerSettingsManager modelerSettingsManager,
      IProcessRunner processRunner,
      IProjectManager projectManager,
      IFileSystem fileSystem,
      IJavaLocationProvider javaLocationProvider)
    {
      this.cloudFoundrySettingsManager = cloudFoundrySettingsManager;
      this.modelerSettingsManager = modelerSettingsManager;
      this.processRunner = processRunner;
      this.projectManager = projectManager;
      this.javaLocationProvider = javaLocationProvider;
    }

    public Result<CloudFoundryEnvironment> Login(
      string apiEndpoint,
      string userName,
      SecureString password)
    {
      string commandInput = CloudFoundryConnector.GetCredentialsInput(apiEndpoint, userName, password);
      CloudFoundryConnectorResult cloudFoundryResult = this.ExecuteCommand("login", commandInput);
      // Organizations and domains from the response are attached to the result; they stay empty
      // lists when the response lacks those fields.
      return CloudFoundryConnector.HandleResult(cloudFoundryResult).WithValue<CloudFoundryEnvironment>(new CloudFoundryEnvironment()
      {
        Organizations = cloudFoundryResult.Organizations,
        Domains = cloudFoundryResult.Domains
      });
    }

    public Result Create(
      string userName,
      SecureString password,
      string apiEndpoint,
      string organization,
      string space,
      string domain,
      string appName,
      string buildpack,
      string mdaFilePath)
    {
      apiEndpoint = CloudFoundryConnector.TrimProtocol(apiEndpoint);
      string input = JsonConvert.SerializeObject(new
      {
        userName = userName,
        password = password.ToUnsecuredString(),
        apiEndpoint = apiEndpoint,
        organization = organization,
        space = space,
        mdaPath = mdaFilePath,
        domain = domain,
        appName = appName,
        buildpack = string.IsNullOrEmpty(buildpack) ? string.Empty : buildpack
      }, Formatting.Indented);
      return CloudFoundryConnector.HandleResult(this.ExecuteCommand("createApp", input));
    }

    public Result Push(string mdaFilePath)
    {
      // Checked up front because the admin password and the Java runtime both come from the open
      // project.
      if (this.projectManager.Project == null)
        throw new Exception("A project needs to be open to publish to Cloud Foundry.");
      CloudFoundrySettings foundrySettings = this.cloudFoundrySettingsManager.GetCloudFoundrySettings();
      string input = JsonConvert.SerializeObject(new
      {
        userName = foundrySettings.AccountUserName,
        password = foundrySettings.AccountPassword.ToUnsecuredString(),
        apiEndpoint = CloudFoundryConnector.TrimProtocol(foundrySettings.ApiEndpoint),
        organization = foundrySettings.Organization,
        space = foundrySettings.Space,
        mdaPath = mdaFilePath,
        appName = foundrySettings.App,
        buildpack = string.IsNullOrEmpty(foundrySettings.Buildpack) ? string.Empty : foundrySettings.Buildpack,
        newAdminPw = this.projectManager.Project.Security.AdminPassword
      }, Formatting.Indented);
      return CloudFoundryConnector.HandleResult(this.ExecuteCommand("push", input));
    }

    private static string GetCredentialsInput(
      string apiEndpoint,
      string userName,
      SecureString password)
    {
      return JsonConvert.SerializeObject(new
      {
        userName = userName,
        password = password.ToUnsecuredString(),
        apiEndpoint = CloudFoundryConnector.TrimProtocol(apiEndpoint)
      }, Formatting.Indented);
    }

    private CloudFoundryConnectorResult ExecuteCommand(string command, string input)
    {
      ProcessInfo startInfo = new ProcessInfo();
      // The Java executable is picked by the project's runtime Java version, which is why Login
      // and Create also depend on an open project.
      string runtimePath = this.javaLocationProvider.JavaExePath(this.projectManager.Project.Settings.RuntimeSettings.JavaVersion);
      startInfo.FileName = runtimePath;
      string path2 = Path.Combine("mx-cf-client", "mx-cf-client-7.2.jar");
      string str1 = Path.Combine(Locations.ToolsDir, path2);
      // The jar path is quoted so a tools folder with spaces stays one argument; the command name
      // follows as the last argument.
      string str2 = "-jar \"" + str1 + "\" " + command;
      startInfo.Arguments = str2;
      // Credentials travel on standard input rather than on the command line.
      startInfo.StandardInput = input;
      ProcessInfo processInfo = startInfo;
      ProcessResult processResult = this.processRunner.RunProcessSynchronously(processInfo);
      // Standard error is only logged and never changes the outcome; the result comes solely from
      // the JSON on standard output.
      if (!string.IsNullOrEmpty(processResult.StandardError.Trim()))
        CloudFoundryConnector.logger.Error(processResult.StandardError);
      return JsonConvert.DeserializeObject<CloudFoundryConnectorResult>(processResult.StandardOutput);
    }

    private static Result HandleResult(CloudFoundryConnectorResult cloudFoundryResult)
    {
      // "success" maps to success and "fail" joins the client's errors one per line. Any other
      // status, null included, gives a generic failure that points to the Cloud Foundry logs.
      switch (cloudFoundryResult.Status)
      {
        case "success":
          return Result.Success();
        case "fail":
          return Result.Failure(Localizations.NotI18n(cloudFoundryResult.Errors.NewlineSeparated()));
        default:
          return Result.Failure((LocalizableString) "Something went wrong while trying to connect to Cloud Foundry.\r\n\r\nPlease check the Cloud Foundry logs for more information.");
      }
    }

    private static string TrimProtocol(string apiEndpoint)
    {
      // Replace removes each occurrence anywhere in the string, not only a leading one.
      return apiEndpoint.Replace("https://", string.Empty).Replace("http://", string.Empty);
    }
  }
}
