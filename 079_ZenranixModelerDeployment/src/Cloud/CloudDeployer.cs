/*
 * Runs a cloud deployment of the open project and hands it to a poller for some app types.
 * DeployToCloud passes a chain of gates in order: documents saved, a Team Server (Sprintr)
 * project, Gradle sync, sign-in, app info fetched from the cloud, a security-level or
 * background-error check chosen by app type, server sync, and the settings dialog. Only after
 * every gate passes does BuildMdaInCloud run a single-step process that starts the deployment and
 * yields a job id. Cloud service errors from every stage are turned into dialogs by
 * HandleCloudServiceException, and closing the project aborts the current CloudDeploymentMonitor.
 */
using Zenranix.Common;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Jdm;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

#nullable disable
namespace Zenranix.Modeler.Deployment.Cloud
{
  [Service(new Type[] {typeof (ICloudDeployer)})]
  internal class CloudDeployer : ICloudDeployer
  {
    public static readonly LocalizableString TEAM_SERVER_ERROR_MESSAGE = (LocalizableString) "Only Team Server projects can be deployed to the cloud.";
    public static readonly LocalizableString SUCCESS_MESSAGE = (LocalizableString) "Successfully started cloud deployment.";
    private readonly ICloudConnector cloudConnector;
    private readonly IBackgroundExecutor backgroundExecutor;
    private readonly IDeployToCloudSettingsProvider settingsProvider;
    private readonly IProcessFactory processFactory;
    private readonly IProcessRunnerFactory processRunnerFactory;
    private readonly ISignInManager signInManager;
    private readonly IBackgroundCheckerUI backgroundCheckerUI;
    private readonly IProjectManager projectManager;
    private readonly IDevSettingsProvider devSettingsProvider;
    private readonly IDocumentManager documentManager;
    private readonly IUrlOpener urlOpener;
    private readonly IDialogs dialogs;
    private readonly IProgressDialog progressDialog;
    private readonly ISprintrProjectManager sprintrProjectManager;
    private readonly IModelerVersionProvider modelerVersionProvider;
    private readonly IProductNameProvider productNameProvider;
    private readonly ICloudDeployPreparer cloudDeployPreparer;
    private readonly IJarDependencyManager jarDependencyManager;
    // Null until the first Mobile2 deployment starts a monitor; each later one overwrites it, so
    // Abort only reaches the newest monitor.
    private CloudDeploymentMonitor cloudDeploymentMonitor;

    // Both events start with a no-op handler, so the delegate is never null when it is passed to a
    // monitor with += below.
    public event Action<DeploymentIdentifier> DeploymentStarted = _ => { };

    public event Action<CloudDeploymentResult> DeploymentFinished = _ => { };

    public Uri CloudPortalUri
    {
      get
      {
        // Falls back to the app overview path when no Sprintr ID is found, including when no
        // project is open and a null path is passed. With an ID such as "p1" the path becomes
        // "/link/deploy/p1"; the host part comes from GetHomeLink with the "cloud." prefix.
        string path = "/link/appoverview";
        string sprintrProjectId = this.sprintrProjectManager.GetSprintrProjectID(this.projectManager.Project?.FilePath);
        if (!string.IsNullOrEmpty(sprintrProjectId))
          path = "/link/deploy/" + sprintrProjectId;
        return new Uri(this.urlOpener.GetHomeLink("cloud.", path), UriKind.Absolute);
      }
    }

    public CloudDeployer(
      ICloudConnector cloudConnector,
      IBackgroundExecutor backgroundExecutor,
      IDeployToCloudSettingsProvider settingsProvider,
      IProcessFactory processFactory,
      IProcessRunnerFactory processRunnerFactory,
      ISignInManager signInManager,
      IBackgroundCheckerUI backgroundCheckerUI,
      IProjectManager projectManager,
      IDevSettingsProvider devSettingsProvider,
      IDocumentManager documentManager,
      IUrlOpener urlOpener,
      IDialogs dialogs,
      IProgressDialog progressDialog,
      ISprintrProjectManager sprintrProjectManager,
      IModelerVersionProvider modelerVersionProvider,
      IProductNameProvider productNameProvider,
      ICloudDeployPreparer cloudDeployPreparer,
      IJarDependencyManager jarDependencyManager)
    {
      this.cloudConnector = cloudConnector;
      this.backgroundExecutor = backgroundExecutor;
      this.settingsProvider = settingsProvider;
      this.processFactory = processFactory;
      this.processRunnerFactory = processRunnerFactory;
      this.signInManager = signInManager;
      this.backgroundCheckerUI = backgroundCheckerUI;
      this.projectManager = projectManager;
      this.devSettingsProvider = devSettingsProvider;
      this.documentManager = documentManager;
      this.urlOpener = urlOpener;
      this.dialogs = dialogs;
      this.progressDialog = progressDialog;
      this.sprintrProjectManager = sprintrProjectManager;
      this.modelerVersionProvider = modelerVersionProvider;
      this.productNameProvider = productNameProvider;
      this.cloudDeployPreparer = cloudDeployPreparer;
      this.jarDependencyManager = jarDependencyManager;
      // Aborting on close stops the monitor's polling and keeps a finished result for the closed
      // project from being raised.
      projectManager.ProjectClosed += (_, __) => this.Abort();
    }

    // Returns true only after the deploy process ran successfully; each gate that fails or is
    // cancelled returns false, most after showing a dialog.
    public bool DeployToCloud(IProject project)
    {
      if (!this.CheckPrerequisites(project))
        return false;
      if (!this.signInManager.SignIn(false))
        return false;
      IApp app = null;
      string sprintrProjectId = this.sprintrProjectManager.GetSprintrProjectID(project.FilePath);
      // The lambda writes the fetched app into the captured local; GetAppInfo asks for
      // cancellation after a cloud error, and a false result from Do ends the deployment.
      if (!this.progressDialog.Do(false, false, info => app = this.GetAppInfo(info, sprintrProjectId)))
        return false;
      // Mobile2 apps skip the security-level rule but must pass the background error check; all
      // other apps need SecurityLevel.CheckEverything, which the error message calls 'Production'.
      bool flag = app.AppType == AppType.Mobile2;
      if (!flag && project.Security.SecurityLevel != SecurityLevel.CheckEverything)
      {
        this.dialogs.Info(CloudDeployer.GetSecurityLevelErrorMessage(project.Security.SecurityLevel));
        return false;
      }
      if (flag && this.backgroundCheckerUI.Check().HasErrors)
      {
        this.dialogs.Info(Deployer.PROJECT_ERRORS_MESSAGE);
        return false;
      }
      if (!this.cloudDeployPreparer.SynchronizeWithServer(project, flag))
        return false;
      try
      {
        // !flag and the commit check are handed to the settings dialog; CheckCommitForBuildServer
        // vets each chosen revision against what the cloud can build. A null result ends the
        // deployment with false.
        IDeployToCloudSettings settings = OptionUtil.ValueOrDefault<IDeployToCloudSettings>(this.settingsProvider.GetSettings(project, app, !flag, new Func<ICommitInfo, bool>(this.CheckCommitForBuildServer)));
        if (settings == null)
          return false;
        return this.BuildMdaInCloud(app, sprintrProjectId, settings.Branch, settings.NewVersion, settings.Description);
      }
      catch (Exception ex) when (ex is VersionControlException || ex is InvalidOperationException)
      {
        this.dialogs.Error((LocalizableString) "Failed to build the MDA.", ex);
        return false;
      }
    }

    public void Abort()
    {
      // The field is read once into a local, so the null check and the call use the same monitor.
      CloudDeploymentMonitor deploymentMonitor = this.cloudDeploymentMonitor;
      if (deploymentMonitor == null)
        return;
      deploymentMonitor.Abort();
    }

    public void OpenCloudPortal() => this.urlOpener.OpenUrlWithModelerQuery(this.CloudPortalUri);

    private bool CheckPrerequisites(IProject project)
    {
      if (!this.documentManager.EnsureAllDocumentsSaved())
        return false;
      if (!this.sprintrProjectManager.IsSprintrProject(project.FilePath))
      {
        this.dialogs.Info(CloudDeployer.TEAM_SERVER_ERROR_MESSAGE);
        return false;
      }
      return this.CheckGradleSync();
    }

    private bool CheckGradleSync()
    {
      // A false result from waiting for the Gradle sync stops the deployment without a dialog.
      if (!this.jarDependencyManager.WaitForSync(() => false))
        return false;
      if (!this.jarDependencyManager.IsDisabled)
        return true;
      // Asked only when sync is disabled; the default button is Cancel, and only the exact
      // "Continue" answer lets the deployment go on.
      string answer = this.dialogs.AskWarning((LocalizableString) "Gradle synchronization is disabled, this means that Java dependencies might not be included in the package. Do you want to continue?", new List<LocalizableString>(2)
      {
        (LocalizableString) "Continue",
        (LocalizableString) "Cancel"
      }, (LocalizableString) "Cancel");
      return answer == "Continue";
    }

    public static LocalizableString GetSecurityLevelErrorMessage(SecurityLevel securityLevel)
    {
      return Localizations.I18n("The security was set to '{0}', security level must be set to 'Production' in order to deploy to the cloud.", LocalizedEnumUtil.GetLocalizedCaption<SecurityLevel>(securityLevel));
    }

    // Returns null after a cloud error, having shown the error and requested cancellation of the
    // progress dialog.
    private IApp GetAppInfo(IProgressInfo info, string projectID)
    {
      info.ReportMessage((LocalizableString) "Retrieving app info from the cloud...");
      try
      {
        return this.cloudConnector.GetApp(projectID);
      }
      catch (CloudServiceException ex)
      {
        this.HandleCloudServiceException(ex, (LocalizableString) "An error occurred while requesting information from the cloud");
        info.RequestCancellation();
        return null;
      }
    }

    private void HandleCloudServiceException(
      CloudServiceException exception,
      LocalizableString errorMessage)
    {
      // Authentication errors show the server message. Known errors with a recognised code get a
      // tailored message or the cloud-node prompt, and unrecognised codes show the server message
      // plus the code. Every other error type shows the caller's errorMessage with the full
      // exception text.
      switch (exception.ErrorType)
      {
        case CloudServiceErrorType.AuthenticationError:
          this.dialogs.Info((LocalizableString) "An authentication error occurred while communicating with the cloud.", Localizations.I18n("Error message: {0}", exception.Message));
          break;
        case CloudServiceErrorType.KnownError:
          switch (exception.ErrorCode)
          {
            case "ERR_APP_DOES_NOT_EXIST":
              this.ShowChooseCloudNodeDialog();
              break;
            case "ERR_ALREADY_DEPLOYING":
              this.dialogs.Info((LocalizableString) "The app is already being deployed. Please wait for the current deployment to finish before attempting a new one.");
              break;
            case "ERR_COULD_NOT_START_APP":
              this.dialogs.Info((LocalizableString) "It was not possible to start your app in the cloud. Please try again later.");
              break;
            default:
              this.dialogs.Info(Localizations.NotI18n(exception.Message), Localizations.I18n("Error code: {0}", exception.ErrorCode));
              break;
          }
          break;
        default:
          this.dialogs.Info(errorMessage, Localizations.NotI18n(exception.ToString()));
          break;
      }
    }

    private void ShowChooseCloudNodeDialog()
    {
      // Cancel is the only other answer; the portal opens only for ChooseCloudNode, which is also
      // the default.
      CloudDeployer.ChooseCloudNodeAnswer answer = this.dialogs.AskInfo<CloudDeployer.ChooseCloudNodeAnswer>((LocalizableString) "To deploy your app you need to connect it to a cloud node.", CloudDeployer.ChooseCloudNodeAnswer.ChooseCloudNode);
      if (answer != CloudDeployer.ChooseCloudNodeAnswer.ChooseCloudNode)
        return;
      this.OpenCloudPortal();
    }

    // Accepts without asking the cloud in dev mode or when the commit has no metadata. A cloud
    // error rejects the commit. A version the cloud can't build shows the product name and version
    // from that commit's metadata and rejects it.
    private bool CheckCommitForBuildServer(ICommitInfo commit)
    {
      if (this.devSettingsProvider.IsDevModeEnabled || commit.Metadata == null)
        return true;
      bool flag;
      try
      {
        flag = this.progressDialog.Do<bool>((LocalizableString) "Checking revision...", () => this.cloudConnector.CanBuildZenranixVersion(commit.Metadata.ModelerVersion));
      }
      catch (CloudServiceException ex)
      {
        this.HandleCloudServiceException(ex, (LocalizableString) "An error occurred while determining whether the selected revision can be built in the cloud");
        return false;
      }
      if (!flag)
      {
        string version = this.modelerVersionProvider.GetVersion(commit.Metadata.ModelerVersion);
        string productNameByVersion = this.productNameProvider.GetProductNameByVersion(version);
        this.dialogs.Info(Localizations.I18n("The selected revision was created with {0} version {1}, which cannot be built in the cloud. Please use that {2} version to create the deployment package.", productNameByVersion, version, productNameByVersion));
        return false;
      }
      return true;
    }

    private bool BuildMdaInCloud(
      IApp app,
      string sprintrProjectId,
      ILocalGitBranch branch,
      MdaVersion newVersion,
      string description)
    {
      // One step does the work; jobId is captured from it, so it is null if the step returned null
      // after a cloud error.
      IProcess forProcess = this.processFactory.Create((LocalizableString) "Deploy to the cloud", true);
      string jobId = null;
      forProcess.AddStep((LocalizableString) "Deploy to the cloud", false, info => jobId = this.DoBuildMdaInCloud(sprintrProjectId, branch, newVersion, description, info));
      if (!this.RunProcess(forProcess))
        return false;
      if (app.AppType == AppType.Mobile2)
      {
        // With a null job id no monitor is started, yet the method still returns true because the
        // process itself succeeded.
        if (jobId != null)
        {
          this.cloudDeploymentMonitor = new CloudDeploymentMonitor(this.cloudConnector, this.backgroundExecutor);
          // += copies the current delegate of each event, so handlers subscribed to this class
          // after this point are not called for this deployment.
          this.cloudDeploymentMonitor.CloudDeploymentStarted += this.DeploymentStarted;
          this.cloudDeploymentMonitor.CloudDeploymentFinished += this.DeploymentFinished;
          this.cloudDeploymentMonitor.Start(jobId);
        }
      }
      else
        this.ShowGoToCloudDialog(CloudDeployer.SUCCESS_MESSAGE);
      return true;
    }

    // Any exception from creating or running the process becomes an error dialog and false.
    private bool RunProcess(IProcess process)
    {
      try
      {
        return this.processRunnerFactory.Create(process).Run();
      }
      catch (Exception ex)
      {
        LocalizableString message = (LocalizableString) "An error occurred while deploying to the cloud.";
        this.dialogs.Error(Localizations.I18n("{0} Error message: {1}", message, ex.Message), ex);
        return false;
      }
    }

    private string DoBuildMdaInCloud(
      string sprintrProjectId,
      ILocalGitBranch branch,
      MdaVersion newVersion,
      string description,
      IProgressInfo info)
    {
      info.ReportMessage((LocalizableString) "Sending request for deployment to the cloud...");
      try
      {
        // The revision is sent as text, and major, minor and build are sent separately; the
        // returned string is the job id the monitor polls.
        return this.cloudConnector.StartDeployment(sprintrProjectId, branch.Name, newVersion.Revision.ToString(), newVersion.Major, newVersion.Minor, newVersion.Build, description);
      }
      catch (CloudServiceException ex)
      {
        this.HandleCloudServiceException(ex, (LocalizableString) "An error occurred while sending a request for deployment to the cloud");
        info.RequestCancellation();
        return null;
      }
    }

    private void ShowGoToCloudDialog(LocalizableString message)
    {
      // Only ShowOnline opens the portal; OK is the default and just closes the dialog.
      if (this.dialogs.AskInfo<CloudDeployer.GoToCloudAnswer>(message, CloudDeployer.GoToCloudAnswer.OK) != CloudDeployer.GoToCloudAnswer.ShowOnline)
        return;
      this.OpenCloudPortal();
    }

    internal enum GoToCloudAnswer
    {
      OK,
      ShowOnline,
    }

    private enum ChooseCloudNodeAnswer
    {
      [Description("Choose cloud node")] ChooseCloudNode,
      [UsedImplicitly] Cancel,
    }
  }
}
