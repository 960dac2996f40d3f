/*
 * Tracks the run mode of the open project and starts a run in that mode: locally through the
 * deploy-and-run utility, to the cloud sandbox, or to Cloud Foundry. Init hooks the project-open,
 * project-close and sign-in events. Each open, or sign-in with a project open, resets the mode to
 * Local and starts fetching the project's cloud app, which backs IsSandbox and AppUrl.
 * RunModeChanged fires on every mode assignment and again when the fetch callback runs. Any mode
 * other than Sandbox aborts a cloud upload in progress.
 */
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility.Logging;
using System;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	internal class RunProfileManager : IRunProfileManager
	{
		private readonly IProjectManager projectManager;
		private readonly IDeployAndRunUtil deployAndRunUtil;
		private readonly ICloudFoundryDeployer cloudFoundryDeployer;
		private readonly ISignInManager signInManager;
		private readonly ICloudConnector cloudConnector;
		private readonly ILocalRunner localRunner;
		private readonly ICloudDeployer cloudDeployer;
		private readonly ISprintrProjectManager sprintrProjectManager;
		private readonly IMainWindowManager mainWindowManager;
		private readonly ILogger logger;
		private readonly IDPAStatusManager dpaStatusManager;
		/// <summary>
		/// Backing field, normally set through ActiveRunMode so that listeners are notified.
		/// </summary>
		private ProjectRunMode activeRunMode;
		/// <summary>
		/// Null until a project is opened, or a user signs in while one is open. It is cleared
		/// again when the project closes.
		/// </summary>
		private ProjectCloudInfo cloudInfo;

		public RunProfileManager(IProjectManager projectManager, IDeployAndRunUtil deployAndRunUtil, ICloudFoundryDeployer cloudFoundryDeployer, ISignInManager signInManager,
			ICloudConnector cloudConnector, ILocalRunner localRunner, ICloudDeployer cloudDeployer, ISprintrProjectManager sprintrProjectManager, IMainWindowManager mainWindowManager, ILogManager logManager, IDPAStatusManager dpaStatusManager)
		{
			logger = logManager.GetCurrentClassLogger();
			this.projectManager = projectManager;
			this.deployAndRunUtil = deployAndRunUtil;
			this.cloudFoundryDeployer = cloudFoundryDeployer;
			this.signInManager = signInManager;
			this.cloudConnector = cloudConnector;
			this.localRunner = localRunner;
			this.cloudDeployer = cloudDeployer;
			this.sprintrProjectManager = sprintrProjectManager;
			this.mainWindowManager = mainWindowManager;
			this.dpaStatusManager = dpaStatusManager;
			// The manager subscribes to its own event, so every assignment to ActiveRunMode,
			// including the resets to Local, goes through the abort check below.
			RunModeChanged += OnRunModeChanged;
		}

		public event Action<ProjectRunMode> RunModeChanged;

		private void OnRunModeChanged(ProjectRunMode projectRunMode)
		{
			if (projectRunMode != ProjectRunMode.Sandbox)
			{
				//If the run mode is switched and the app has started the upload stop the uploading procedure.
				cloudDeployer.Abort();
			}
		}

		/// <summary>
		/// The selected ProjectRunMode
		/// </summary>
		public ProjectRunMode ActiveRunMode
		{
			get => activeRunMode;
			set
			{
				// The event is raised even when the new value equals the old one.
				activeRunMode = value;
				RunModeChanged?.Invoke(activeRunMode);
			}
		}

		/// <summary>
		/// Whether the app is a sandbox or not
		/// </summary>
		public bool IsSandbox => cloudInfo.Apply(ci => ci.App.Apply(a => a.AppType == AppType.Sandbox, false), false);

		/// <summary>
		/// The app URL
		/// </summary>
		public string AppUrl => cloudInfo.Apply(ci => ci.App.Apply(a => a.Url, null), null);

		/// <summary>
		/// Until Init is called, no cloud info is fetched and the mode is never reset on project
		/// changes.
		/// </summary>
		public void Init()
		{
			projectManager.ProjectOpened += (project, _) =>
			{
				RetrieveCloudInfo(project);
			};
			projectManager.ProjectClosed += ModelerGuiOnProjectClosed;
			signInManager.UserSignedIn += () =>
			{
				var project = projectManager.Project;
				if (project != null)
				{
					RetrieveCloudInfo(project);
				}
			};
		}

		/// <summary>
		/// Run the current project
		/// </summary>
		/// <param name="configuration">The configuration of the runtime</param>
		/// <returns>Whether the project was run successfully</returns>
		public bool RunProject(IConfiguration configuration)
		{
			if (dpaStatusManager.IsDpaEnabled)
			{
				PerformanceLogger.StartMeasureSequence((int)AppLifeCycleTimerCustomDimension.AppStarting, (int)AppLifeCycleTimerCustomDimension.AppStartTotal, (int)AppLifeCycleTimerCustomDimension.StartApp);
			}

			// Sandbox stops any local run and returns the cloud deploy result. CloudFoundry and
			// Local return true, even if the local run threw, because RunLocally does not rethrow.
			// Any other mode does nothing and returns true.
			switch (ActiveRunMode)
			{
				case ProjectRunMode.Sandbox:
					localRunner.Stop();
					return cloudDeployer.DeployToCloud(projectManager.Project);
				case ProjectRunMode.CloudFoundry:
					localRunner.Stop();
					cloudFoundryDeployer.Deploy();
					break;
				case ProjectRunMode.Local:
					// A configuration is required only in Local mode; the other modes accept null.
					if (configuration == null) throw new ArgumentNullException(nameof(configuration));
					RunLocally(configuration);
					break;
			}
			return true;
		}

		private void RunLocally(IConfiguration configuration)
		{
			mainWindowManager.StatusText = "Running...";
			// Any exception from the run is logged at debug level and not rethrown. The finally
			// block clears the status text whether or not the run failed.
			try 
			{
				deployAndRunUtil.Run(projectManager.Project, configuration);
			} 
			catch(Exception ex) 
			{
				logger.DebugException("Exception occurred while running the project locally", ex);
			} 
			finally 
			{
				mainWindowManager.StatusText = LocalizableString.Empty;
			}
		}

		private void RetrieveCloudInfo(IProject project)
		{
			// Switching to Local here also aborts an upload for the previous project through the
			// self-subscription.
			ActiveRunMode = ProjectRunMode.Local;
			cloudInfo = new ProjectCloudInfo(signInManager, cloudConnector, sprintrProjectManager, new BackgroundUtilAdapter(), project);
			// If another project has become current by the time the callback runs, it does
			// nothing. Otherwise it raises the current mode again so that listeners reread
			// IsSandbox and AppUrl.
			cloudInfo.BeginRetrieveApp(() =>
			{
				if (projectManager.Project != project)
				{
					return;
				}
				RunModeChanged?.Invoke(activeRunMode);
			});
		}

		private void ModelerGuiOnProjectClosed(IProject project, bool isModelerClosing)
		{
			// Resetting to Local also aborts any cloud upload through the self-subscription.
			ActiveRunMode = ProjectRunMode.Local;
			cloudInfo = null;
		}
	}
}
