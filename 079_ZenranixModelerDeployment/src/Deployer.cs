/*
 * Builds and runs deployment processes: cleaning, deploying, running and packaging an app. Each
 * public entry point gets a process from CreateProcessWithExceptionHandling, has
 * deploymentProcessBuilder add the steps, and runs it through RunProcess. RunProcess turns a
 * thrown exception into a dialog chosen by its type and by a DeploymentStep value. Building a
 * versioned package takes a longer path. A dialog first picks a revision and checks its metadata
 * against this modeler's version. That revision is then exported to a temporary directory and
 * loaded and converted there. The package and tag steps run on that copy, and the copy is deleted
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Deployment.Mda;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// Registered as a service. All its collaborators come through the constructor, and it keeps no
	/// mutable state between calls.
	/// </summary>
	[Service]
	internal class Deployer : IDeployer
	{
		/// <summary>
		/// Shown when a DeploymentCheckException escapes a non-package process. Package runs use
		/// their own wording in RunProcess instead.
		/// </summary>
		public static readonly LocalizableString PROJECT_ERRORS_MESSAGE =
			"The app cannot be deployed at this time because it contains errors. Please solve the errors listed in the Errors window.";

		private readonly IProcessFactory processFactory;
		private readonly IProcessRunnerFactory processRunnerFactory;
		private readonly IDeploymentProcessBuilder deploymentProcessBuilder;
		private readonly IVersionControlManager versionControlManager;
		private readonly IFileSystem fileSystem;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IProductNameProvider productNameProvider;
		private readonly IProjectFileLoader projectFileLoader;
		private readonly IVersionControlErrorManager versionControlErrorManager;
		private readonly IDevSettingsProvider devSettingsProvider;
		private readonly ITagCreator tagCreator;
		private readonly IDialogs dialogs;
		private readonly IProgressDialog progressDialog;
		private readonly IMdaDialog mdaDialog;
		private readonly IUrlResolver urlResolver;
		private readonly IDatabaseManager databaseManager;
		private readonly IModelerSettingsManager modelerSettingsManager;

		/// <summary>
		/// Only stores the injected dependencies. No dialogs, processes or settings reads happen
		/// until a public method is called.
		/// </summary>
		public Deployer
		(
			IProcessFactory processFactory,
			IProcessRunnerFactory processRunnerFactory,
			IDeploymentProcessBuilder deploymentProcessBuilder,
			IVersionControlManager versionControlManager,
			IFileSystem fileSystem,
			ILocalCheckoutFactory localCheckoutFactory,
			IModelerVersionProvider modelerVersionProvider,
			IProductNameProvider productNameProvider,
			IProjectFileLoader projectFileLoader,
			IVersionControlErrorManager versionControlErrorManager,
			IDevSettingsProvider devSettingsProvider,
			ITagCreator tagCreator,
			IDialogs dialogs,
			IProgressDialog progressDialog,
			IMdaDialog mdaDialog,
			IUrlResolver urlResolver,
			IDatabaseManager databaseManager,
			IModelerSettingsManager modelerSettingsManager
		)
		{
			this.processFactory = processFactory;
			this.processRunnerFactory = processRunnerFactory;
			this.deploymentProcessBuilder = deploymentProcessBuilder;
			this.versionControlManager = versionControlManager;
			this.fileSystem = fileSystem;
			this.localCheckoutFactory = localCheckoutFactory;
			this.modelerVersionProvider = modelerVersionProvider;
			this.productNameProvider = productNameProvider;
			this.projectFileLoader = projectFileLoader;
			this.versionControlErrorManager = versionControlErrorManager;
			this.devSettingsProvider = devSettingsProvider;
			this.tagCreator = tagCreator;
			this.dialogs = dialogs;
			this.progressDialog = progressDialog;
			this.mdaDialog = mdaDialog;
			this.urlResolver = urlResolver;
			this.databaseManager = databaseManager;
			this.modelerSettingsManager = modelerSettingsManager;
		}

		/// <summary>
		/// Returns the runner's Run result. Any exception is turned into a dialog by
		/// HandleException, and the method then returns false, so callers only have to check the
		/// boolean.
		/// </summary>
		private bool RunProcess(IProcess process, DeploymentStep deploymentStep, bool isPackage)
		{
			// The measurement is disposed when the method returns, so the logged time includes the
			// error dialog when an exception was handled.
			using var _ = PerformanceLogger.Measure(PerformanceLogDefinitions.DeploymentWork,
				"Running process: " + deploymentStep.GetCaption());

			try
			{
				return this.processRunnerFactory.Create(process).Run();
			}
			catch (Exception e)
			{
				// isPackage only changes the text shown for a DeploymentCheckException. The other
				// exception branches ignore it.
				LocalizableString projectErrorsMessage = isPackage
					? "The deployment package cannot created because the app contains errors."
					: PROJECT_ERRORS_MESSAGE;
				HandleException(e, deploymentStep, projectErrorsMessage);
			}

			// Reached only after an exception has been reported to the user.
			return false;
		}

		/// <summary>
		/// Tries three cases in order, and the first match wins. A DeploymentCheckException gets an
		/// info dialog. A DeploymentException gets an error dialog with optional details. Anything
		/// else gets a generic message for the step that failed.
		/// </summary>
		private void HandleException(Exception exception, DeploymentStep deploymentStep,
			LocalizableString projectErrorsMessage)
		{
			// Tested first, so a check failure always ends in the informational dialog rather than
			// one of the error branches below.
			if (exception is DeploymentCheckException)
			{
				this.dialogs.Info(projectErrorsMessage);
				return;
			}

			if (exception is DeploymentException deploymentException)
			{
				// With no details, only the exception message is shown. Otherwise a hint is
				// appended and the details are passed as a second dialog argument.
				if (string.IsNullOrEmpty(deploymentException.Details))
				{
					this.dialogs.Error(exception.Message.NotI18n());
				}
				else
				{
					this.dialogs.Error(exception.Message.NotI18n().Concat(" ",
							"See details for more information.".I18n()),
						deploymentException.Details.NotI18n());
				}

				return;
			}


			// The switch has one arm per DeploymentStep member. A new member added without an arm
			// would make this expression throw at run time.
			LocalizableString message = deploymentStep switch
			{
				DeploymentStep.CleanDeploymentDirectory => "An error occurred while cleaning the deployment directory. Error message: {0}"
					.I18n(exception.Message),
				DeploymentStep.CreateDeploymentPackage => "An error occurred while creating a deployment package. Error message: {0}"
					.I18n(exception.Message),
				DeploymentStep.RunProject => "An error occurred while running the project. Error message: {0}"
					.I18n(exception.Message),
				DeploymentStep.DeployForEclipse => "An error occurred while deploying for Eclipse. Error message: {0}"
					.I18n(exception.Message)
			};

			// The exception object itself is passed along with the localized message.
			this.dialogs.Error(message, exception);
		}

		/// <summary>
		/// The only caller that passes allowCancel false, so cleaning cannot be cancelled halfway.
		/// Its success flag is dropped, because failures were already reported.
		/// </summary>
		public void Clean(IProject project)
		{
			var process = this.CreateProcessWithExceptionHandling("Clean Deployment Directory", false);
			this.deploymentProcessBuilder.AddCleanSteps(process, project);
			this.RunProcess(process, DeploymentStep.CleanDeploymentDirectory, false);
		}

		/// <summary>
		/// The success dialog appears only when the run returned true and the caller asked for it.
		/// Failures always get their own dialog from RunProcess.
		/// </summary>
		public void DeployForEclipse(IProject project, IConfiguration configuration, bool showSuccessDialog)
		{
			var process = this.CreateProcessWithExceptionHandling("Deploy for Eclipse");
			this.deploymentProcessBuilder.AddDeploySteps(process, project, configuration,
				this.modelerSettingsManager.Settings.GenerateFullJavaDebugInfo);

			if (this.RunProcess(process, DeploymentStep.DeployForEclipse, false) && showSuccessDialog)
			{
				this.dialogs.Info("Project successfully deployed.");
			}
		}

		/// <summary>
		/// The flag chooses both the process title and the step set. The boolean result tells the
		/// caller whether the run finished without an error.
		/// </summary>
		public bool DeployForRunning(IProject project, IConfiguration configuration, bool updateRunningProject)
		{
			using var _ = PerformanceLogger.Measure(PerformanceLogDefinitions.DeploymentRun);
			var process = this.CreateProcessWithExceptionHandling(
				updateRunningProject ? "Update Running Project" : "Run Project");
			this.deploymentProcessBuilder.AddRunSteps(process, project, configuration, updateRunningProject,
				this.modelerSettingsManager.Settings.GenerateFullJavaDebugInfo);
			return this.RunProcess(process, DeploymentStep.RunProject, false);
		}

		/// <summary>
		/// Builds the name as project name, underscore, timestamp to the minute in 24-hour form,
		/// then ".mda". For a project "Shop" this gives "Shop_YYYYMMDD_HHMM.mda", so two calls in
		/// the same minute produce the same name.
		/// </summary>
		public static string GetUnversionedMdaFileName(IProject project, DateTime dateTime)
		{
			return project.Name + "_" + dateTime.ToString("yyyyMMdd_HHmm") + ".mda";
		}

		/// <summary>
		/// Asks before building anything. First the security level is checked, then the package
		/// dialog is shown. Cancelling either one returns without side effects.
		/// </summary>
		public void CreateDeploymentArchive(IProject project)
		{
			if (!this.CheckAskSecurity(project))
			{
				return;
			}

			// The dialog receives CheckCommitForCurrentModeler as a validator, so a revision made
			// with another modeler version can be rejected before it is returned.
			if (!this.mdaDialog.AskToCreate(project, this.CheckCommitForCurrentModeler)
				    .TryGetValue(out var result))
			{
				return;
			}

			if (result.Versioned)
			{
				// The versioned branch reads the first tuple item of the checkout result as the
				// remote repository used for both export and tagging.
				var localCheckoutResult = this.localCheckoutFactory.TryCreate(project.FilePath);
				var remoteRepository = localCheckoutResult.Value.Item1;
				this.CreateVersionedMda(project, remoteRepository, result.Branch!, result.Commit, result.NewVersion,
					result.Description, result.MdaFilePath);
			}
			else
			{
				// Unversioned packages are built straight from the open project. The success
				// message depends on the overload's result.
				if (this.CreateDeploymentArchive(project, result.MdaFilePath))
				{
					this.dialogs.Info("Successfully created deployment package at {0}."
						.I18n(result.MdaFilePath));
				}
			}
		}

		/// <summary>
		/// Returns true only when the commit carries metadata with a modeler version that exactly
		/// equals this modeler's version with build number. In each failing case it shows a dialog
		/// explaining why.
		/// </summary>
		private bool CheckCommitForCurrentModeler(ICommitInfo commitInfo)
		{
			if (commitInfo.Metadata == null || !commitInfo.Metadata.HasModelerVersion)
			{
				this.dialogs.Info("The selected revision's metadata is missing. Most likely it was created not by Studio Pro, but by a 3rd party Git tool. Please refer to the documentation to resolve this.",
					"Troubleshoot missing revision metadata",
					this.urlResolver.GetAbsoluteHelpPageUrl("troubleshoot-version-control-issues/#cannot-create-package"));
				return false;
			}

			// An exact string comparison, so a revision from the same release but a different
			// build number is also rejected.
			if (commitInfo.Metadata.ModelerVersion != this.modelerVersionProvider.GetVersionWithBuildNumber())
			{
				var version = this.modelerVersionProvider.GetVersion(commitInfo.Metadata.ModelerVersion);
				var productName = this.productNameProvider.GetProductNameByVersion(version);
				this.dialogs.Info("The selected revision was created with another {0} version ({1}). Please use that {2} version to create the deployment package."
					.I18n(productName, version, productName));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Any level other than CheckEverything asks a yes/no warning and returns the user's
		/// answer. CheckEverything passes silently.
		/// </summary>
		private bool CheckAskSecurity(IProject project)
		{
			if (project.Security.SecurityLevel != SecurityLevel.CheckEverything)
			{
				return this.dialogs.AskWarning("The security level of your app is not set to 'Production'. This will prevent your app from running in production mode. Are you sure you want to continue?");
			}

			return true;
		}

		/// <summary>
		/// Works on an exported copy of the chosen revision rather than the open project. The open
		/// project's directory is still passed to the tag step.
		/// </summary>
		private void CreateVersionedMda(IProject currentProject, IRemoteRepository remoteRepository,
			ILocalGitBranch branch,
			ICommitInfo commit, string versionName, string description, string mdaFilePath)
		{
			var projectDirectory = currentProject.ProjectDir;
			// A null result means the export or load failed or was cancelled. The user has already
			// been told, so the method just stops.
			var project = this.ExportAndLoadProject(projectDirectory, remoteRepository, branch, commit, versionName,
				description);

			if (project == null)
			{
				return;
			}

			// The tag step is added after the package steps, so it runs after them within the same
			// process.
			var process = this.CreateProcessWithExceptionHandling("Create Deployment Package");
			this.deploymentProcessBuilder.AddVersionedPackageSteps(process, project, mdaFilePath);
			this.AddTagVersionStep(process, remoteRepository, branch, commit, versionName, description,
				projectDirectory);

			var success = this.RunProcess(process, DeploymentStep.CreateDeploymentPackage, true);

			// Runs whether or not the package process succeeded, removing the exported copy's
			// directory in every case.
			this.progressDialog.Do("Cleaning up...", () =>
			{
				this.fileSystem.DeleteDirectory(project.ProjectDir);
			});

			if (success)
			{
				this.dialogs.Info(
					"Successfully created deployment package at {0}.".I18n(mdaFilePath));
			}
		}

		/// <summary>
		/// Adds a step that creates a version tag for the chosen commit. On error, the error is
		/// shown interactively and the process is asked to cancel.
		/// </summary>
		private void AddTagVersionStep(IProcess process, IRemoteRepository remoteRepository,
			ILocalGitBranch branch,
			ICommitInfo commit, string tagName, string description, string projectDirectory)
		{
			process.AddStep("Create version tag", false,
				info =>
				{
					info.ReportMessage("Creating version tag...");
					if (this.tagCreator.Create(remoteRepository, branch, commit, tagName, description,
						    projectDirectory).IsError(out var error))
					{
						this.versionControlErrorManager.HandleErrorInteractive(error);
						info.RequestCancellation();
					}
				});
		}

		/// <summary>
		/// Runs its own two-step process: download the revision, then load it. It returns the
		/// loaded and converted project, or null if any step failed, was cancelled or rejected the
		/// file.
		/// </summary>
		private IProject? ExportAndLoadProject(string projectDirectory, IRemoteRepository remoteRepository,
			ILocalGitBranch branch,
			ICommitInfo commit, string modelVersion, string modelDescription)
		{
			// Captured by the load step's lambda. It is assigned only on a successful load
			// followed by a successful conversion.
			IProject? project = null;

			var process = this.CreateProcessWithExceptionHandling("Download Project");
			// Shared between the two steps through the closure. The download step sets it, and the
			// load step reads it afterwards.
			var tempDir = "";
			process.AddStep("Download project", false, info =>
			{
				info.ReportMessage("Downloading project from version control server...");

				// A fresh temporary path is taken and any file at it is deleted, leaving the name
				// for the export to use as its target.
				tempDir = PathUtil.GetTempFileName();
				this.fileSystem.DeleteFile(tempDir);
				var operation = this.versionControlManager.GetOperation<IExportOperation>(remoteRepository.VersionControlSystem);
				var request = new ExportRequest(remoteRepository, branch, commit.Revision, projectDirectory, tempDir);
				if (operation.Execute(request).IsError(out var error))
				{
					this.versionControlErrorManager.HandleErrorInteractive(error);
					// Cancelling here stops the process before the load step looks at a directory
					// that may be incomplete.
					info.RequestCancellation();
				}
			});
			process.AddStep("Load project", true, info =>
			{
				info.ReportMessage("Loading project...");

				// Directory.GetFiles without a search option looks only at the top level, so an
				// .mpr in a subfolder is not found. Exactly one match is required.
				var mprFiles = Directory.GetFiles(tempDir, "*.mpr");
				if (mprFiles.Length != 1)
				{
					this.dialogs.Info(
						mprFiles.Length == 0
							? "There is no app (*.mpr) in the root of the app directory."
							: "There is more than one app (*.mpr) in the root of the app directory.");
					return;
				}

				var mprFile = mprFiles[0];
				// Dev mode skips the file's version check. Otherwise a mismatch ends the step with
				// the project still null.
				if (!this.devSettingsProvider.IsDevModeEnabled && !this.CheckModelerVersion(mprFile))
				{
					return;
				}

				var result = this.projectFileLoader.Load(info, mprFile, false);
				switch (result.Status)
				{
					case LoadResultStatus.Error:
						this.dialogs.Info("An error occurred while reading the project file."
							, result.Exception.ToString().NotI18n());
						break;

					case LoadResultStatus.Cancelled:
						break;

					case LoadResultStatus.Success:
						var loadedProject = result.Project;
						// Version name and description are stored on the loaded project before
						// conversion, so the converted project carries them into packaging.
						loadedProject.ModelVersion = modelVersion;
						loadedProject.ModelDescription = modelDescription;
						// Only a successful conversion publishes the project. A failed one leaves
						// the method returning null.
						if (loadedProject.ConvertProject(mprFile, ConversionMode.ModelAndFileSystem))
						{
							project = loadedProject;
						}

						break;

					default:
						// Any status outside the three handled ones is treated as impossible and
						// throws.
						throw new InvalidOperationException();
				}
			});

			// The run's boolean is not needed. The outcome is read from the captured project
			// instead.
			this.processRunnerFactory.Create(process).Run();

			return project;
		}

		/// <summary>
		/// Reads the stored product version from the project file and compares it exactly with this
		/// modeler's version with build number. A StorageException while reading counts as a
		/// mismatch.
		/// </summary>
		private bool CheckModelerVersion(string projectFilePath)
		{
			try
			{
				var metaData = this.databaseManager.RetrieveMetadata(projectFilePath);
				if (metaData.ProductVersion != this.modelerVersionProvider.GetVersionWithBuildNumber())
				{
					var version = this.modelerVersionProvider.GetVersion(metaData.ProductVersion);
					var productName = this.productNameProvider.GetProductNameByVersion(version);
					this.dialogs.Info(
						"The project file was created with a different version of {0} ({1}). Please use that {2} version to create the deployment package."
							.I18n(productName, version,
								productName));
					return false;
				}
			}
			catch (StorageException)
			{
				this.dialogs.Info("Zenranix Studio Pro version of the project file could not be determined.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds a package from the given project. The full Java debug info setting is read at
		/// call time, and it returns whether the process succeeded.
		/// </summary>
		public bool CreateDeploymentArchive(IProject project, string mdaFilePath)
		{
			var process = this.CreateProcessWithExceptionHandling("Create Deployment Package");
			this.deploymentProcessBuilder.AddPackageSteps(process, project, mdaFilePath,
				this.modelerSettingsManager.Settings.GenerateFullJavaDebugInfo);
			return this.RunProcess(process, DeploymentStep.CreateDeploymentPackage, true);
		}

		/// <summary>
		/// Every process is wrapped in FileIOExceptionHandlingProcess, which is given the dialogs
		/// service. Cancellation is allowed unless the caller passes false.
		/// </summary>
		private IProcess CreateProcessWithExceptionHandling(LocalizableString title, bool allowCancel = true)
		{
			var innerProcess = this.processFactory.Create(title, allowCancel);
			return new FileIOExceptionHandlingProcess(innerProcess, this.dialogs);
		}

		/// <summary>
		/// Picks the error text in HandleException, and provides the caption logged by RunProcess
		/// through GetCaption.
		/// </summary>
		private enum DeploymentStep
		{
			[Description("cleaning the deployment directory")]
			CleanDeploymentDirectory,

			[Description("creating a deployment package")]
			CreateDeploymentPackage,

			[Description("running the project")]
			RunProject,

			[Description("deploying for Eclipse")]
			DeployForEclipse
		}
	}
}
