/*
 * Runs deployment operations: cleaning, deploying, running, and building deployment packages. Each
 * operation builds a multi-step process with a process builder, runs it through a process runner,
 * and turns failures into dialogs. A versioned package takes a longer path. The user confirms the
 * security level and picks options in CreateMdaForm. The chosen revision is exported to a
 * temporary directory and loaded as a separate project, then package steps and a tag step run on
 * it. Finally that loaded copy's directory is deleted whether or not packaging succeeded. Version
 * checks compare stored version text with the running modeler's version, except in dev mode.
 */
using System;
using System.Linq;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    public class Deployer : IDeployer
    {
        private readonly IProcessFactory processFactory;
        private readonly IProcessRunnerFactory processRunnerFactory;
        private readonly IDeploymentProcessBuilderFactory deploymentProcessBuilderFactory;
        private readonly ISignInManager signInManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IFileSystem fileSystem;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IProductNameProvider productNameProvider;
        private readonly IVersionedMdaControlFactory versionedMdaControlFactory;
        private readonly IProjectFileLoader projectFileLoader;
        private readonly IVersionControlErrorManager versionControlErrorManager;
        private readonly IDevSettingsProvider devSettingsProvider;

        /// <summary>
        /// Shown by HandleException for a DeploymentCheckException in every non-package run.
        /// Package runs use their own wording instead.
        /// </summary>
        public const string PROJECT_ERRORS_MESSAGE =
            "The project cannot be deployed at this time because there are errors. Please solve the errors listed in the Error List window.";

        public Deployer(IProcessFactory processFactory, IProcessRunnerFactory processRunnerFactory, IDeploymentProcessBuilderFactory deploymentProcessBuilderFactory,
            ISignInManager signInManager, IVersionControlManager versionControlManager, IFileSystem fileSystem,
            IOnlineServicesManager onlineServicesManager, ILocalCheckoutFactory localCheckoutFactory, IModelerVersionProvider modelerVersionProvider,
            IProductNameProvider productNameProvider, IVersionedMdaControlFactory versionedMdaControlFactory, IProjectFileLoader projectFileLoader,
            IVersionControlErrorManager versionControlErrorManager, IDevSettingsProvider devSettingsProvider)
        {
            this.processFactory = processFactory;
            this.processRunnerFactory = processRunnerFactory;
            this.deploymentProcessBuilderFactory = deploymentProcessBuilderFactory;
            this.signInManager = signInManager;
            this.versionControlManager = versionControlManager;
            this.fileSystem = fileSystem;
            this.onlineServicesManager = onlineServicesManager;
            this.localCheckoutFactory = localCheckoutFactory;
            this.modelerVersionProvider = modelerVersionProvider;
            this.productNameProvider = productNameProvider;
            this.versionedMdaControlFactory = versionedMdaControlFactory;
            this.projectFileLoader = projectFileLoader;
            this.versionControlErrorManager = versionControlErrorManager;
            this.devSettingsProvider = devSettingsProvider;
        }

        /// <summary>
        /// Returns the runner's result inside a profiling scope. Only a ProgressException is
        /// caught; its InnerException is passed to HandleException and false is returned, while any
        /// other exception propagates. isPackage selects the project-errors wording, and what is
        /// the phrase used in the generic error text.
        /// </summary>
        private bool RunProcess(IProcess process, string what, bool isPackage)
        {
            using (Profiling.Start())
            {
                try
                {
                    return processRunnerFactory.Create(process).Run();
                }
                catch (ProgressException ex)
                {
                    var projectErrorsMessage = isPackage ? "Cannot create deployment package because the project contains errors." : PROJECT_ERRORS_MESSAGE;
                    HandleException(ex.InnerException, what, projectErrorsMessage);
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks run in order. A DeploymentCheckException shows only the project-errors message. A
        /// DeploymentException shows its message, adding the details pane when Details is
        /// non-empty. Anything else gives, for example, "An error occurred while running the
        /// project. Error message: ..." with the full exception text as details.
        /// </summary>
        private static void HandleException(Exception exception, string what, string projectErrorsMessage)
        {
            if (exception is DeploymentCheckException)
            {
                Dialogs.Info(projectErrorsMessage);
                return;
            }
            var deploymentException = exception as DeploymentException;
            if (deploymentException != null)
            {
                if (string.IsNullOrEmpty(deploymentException.Details))
                {
                    Dialogs.Error(exception.Message);
                }
                else
                {
                    Dialogs.Error(exception.Message + " See details for more information.", deploymentException.Details);
                }
                return;
            }
            Dialogs.Error("An error occurred while " + what + ". Error message: " + exception.Message, exception.ToString());
        }

        public void Clean(IProject project)
        {
            IProcess process = processFactory.CreateWithExceptionHandling("Clean Deployment Directory", false);
            deploymentProcessBuilderFactory.CreateProcessBuilder(project).AddCleanSteps(process);
            RunProcess(process, "cleaning the deployment directory", false);
        }

        public void DeployForEclipse(IProject project, bool showSuccessDialog)
        {
            IProcess process = processFactory.CreateWithExceptionHandling("Deploy for Eclipse", true);
            deploymentProcessBuilderFactory.CreateProcessBuilder(project).AddDeploySteps(process);
            // The success dialog appears only when the run succeeded and the caller asked for it.
            // Failures have already been reported inside RunProcess.
            if (RunProcess(process, "deploying for Eclipse", false) && showSuccessDialog)
            {
                Dialogs.Info("Project successfully deployed.");
                return;
            }
        }

        public bool DeployForRunning(IProject project, bool updateRunningProject)
        {
            using (Profiling.Start())
            {
                // updateRunningProject chooses the process title and is also passed on to
                // AddRunSteps.
                IProcess process = processFactory.CreateWithExceptionHandling(updateRunningProject ? "Update Running Project" : "Run Project", true);
                deploymentProcessBuilderFactory.CreateProcessBuilder(project).AddRunSteps(process, updateRunningProject);
                return RunProcess(process, "running the project", false);
            }
        }

        /// <summary>
        /// Interactive entry point. It stops silently if the user declines the security warning or
        /// cancels the form. It then builds either a versioned package from the server or an
        /// unversioned one from the open project.
        /// </summary>
        public void CreateDeploymentArchive(IProject project)
        {
            if (!CheckAskSecurity(project)) return;
            var createMdaForm = new CreateMdaForm(signInManager, onlineServicesManager, versionedMdaControlFactory, project, CheckCommitForCurrentModeler);
            if (!createMdaForm.Show()) return;
            if (createMdaForm.Versioned)
            {
                // The remote repository is taken as Item1 of the local checkout found for the
                // project file. CreateVersionedMda uses it for both the export and the tag.
                var localCheckout = localCheckoutFactory.TryCreate(project.FilePath);
                var remoteRepository = localCheckout.Value.Item1;
                CreateVersionedMda(project, remoteRepository, createMdaForm.Branch, createMdaForm.Commit, createMdaForm.NewVersion.ToString(), createMdaForm.Description, createMdaForm.MdaFilePath);
                return;
            }
            // The unversioned path packages the open project in place through the public overload,
            // then reports success here.
            if (CreateDeploymentArchive(project, createMdaForm.MdaFilePath))
            {
                string message = "Successfully created deployment package at " + createMdaForm.MdaFilePath + ".";
                Dialogs.Info(message);
            }
        }

        /// <summary>
        /// Passed to CreateMdaForm as the callback that decides whether a commit is acceptable. In
        /// dev mode every commit passes. A commit without metadata passes. A mismatched modeler
        /// version shows the display version and product name, then returns false.
        /// </summary>
        private bool CheckCommitForCurrentModeler(ICommitInfo commitInfo)
        {
            if (devSettingsProvider.IsDevModeEnabled)
            {
                return true;
            }

            if (commitInfo.Metadata != null && commitInfo.Metadata.ModelerVersion != modelerVersionProvider.GetVersionText())
            {
                var modelerVersion = modelerVersionProvider.GetDisplayVersion(commitInfo.Metadata.ModelerVersion);
                string productName = productNameProvider.GetProductNameByVersion(modelerVersion);
                Dialogs.Info("The selected revision was created with another " + productName + " version (" + modelerVersion + "). Please use that " + productName + " version to create the deployment package.");
                return false;
            }
            return true;
        }

        public static string GetUnversionedMdaFileName(IProject project, DateTime dateTime)
        {
            // The name is the project name, an underscore, the time as yyyyMMdd_HHmm and .mda.
            // Because the time is to the minute on a 24-hour clock, two names created in the same
            // minute are equal.
            return project.Name + "_" + dateTime.ToString("yyyyMMdd_HHmm") + ".mda";
        }

        private static bool CheckAskSecurity(IProject project)
        {
            // Returns true without asking when the level is CheckEverything. Otherwise it returns
            // the user's answer to the warning.
            return project.Security.SecurityLevel == SecurityLevel.CheckEverything || Dialogs.AskWarning("The security level of your app is not set to 'Production'. This will prevent your app from running in production mode. Are you sure you want to continue?");
        }

        /// <summary>
        /// The package is built from the exported copy, not the open project. The tag step receives
        /// the original project directory.
        /// </summary>
        private void CreateVersionedMda(IProject currentProject, IRemoteRepository remoteRepository, IRevLine branchLine, ICommitInfo commit, string versionName, string description, string mdaFilePath)
        {
            string projectDirectory = currentProject.ProjectDir;
            IProject project = this.ExportAndLoadProject(projectDirectory, remoteRepository, branchLine, commit, versionName, description);

            // A null project means the export or load step did not produce a project; any dialog
            // explaining why has already been shown.
            if (project == null) return;

            // Postprocessing and the new active configuration are applied to the loaded copy
            // before package steps are added, since the builder is created from that copy.
            ProjectUtil.PostprocessProject(project);

            project.Settings.ConfigurationSettings.ActiveConfiguration = new Configuration(project.Settings.ConfigurationSettings, "Dummy");

            IProcess process = this.processFactory.CreateWithExceptionHandling("Create Deployment Package", true);
            this.deploymentProcessBuilderFactory.CreateProcessBuilder(project).AddPackageSteps(process, mdaFilePath, false);
            // The tag step is appended after the package steps. It tags the selected commit with
            // the version name and description entered in the form.
            this.AddTagVersionStep(process, remoteRepository, branchLine, commit, versionName, description, projectDirectory);

            bool createSuccess = this.RunProcess(process, "creating a deployment package", true);

            // Runs whether or not packaging succeeded, and deletes the loaded copy's directory,
            // not the user's app.
            ProgressUtil.Do("Cleaning up...", () => fileSystem.DeleteDirectory(project.ProjectDir));

            if (createSuccess)
            {
                string message = "Successfully created deployment package at " + mdaFilePath + ".";
                Dialogs.Info(message);
            }
        }

        /// <summary>
        /// When the tag operation returns an error, it is handled interactively and the step is
        /// marked cancelled.
        /// </summary>
        private void AddTagVersionStep(IProcess process, IRemoteRepository remoteRepository, IRevLine branchLine, ICommitInfo commit, string tagName, string description, string projectDirectory)
        {
            process.AddStep("Create version tag", false, info =>
            {
                info.ReportMessage("Creating version tag...");
                var aliasOperation = this.versionControlManager.GetOperation<ITagCommitOperation>(remoteRepository.VersionControlSystem);
                var aliasRequest = new TagCommitRequest(remoteRepository, branchLine, commit, tagName, description, projectDirectory);
                var result = aliasOperation.Execute(aliasRequest);
                VersionControlError error;
                if (result.IsError(out error))
                {
                    this.versionControlErrorManager.HandleErrorInteractive(error);
                    info.Cancelled = true;
                }
            });
        }

        /// <summary>
        /// Runs a download step and a load step in one process. Both closures write to the captured
        /// tempDir and result. Returns null unless loading succeeds and conversion returns true.
        /// </summary>
        private IProject ExportAndLoadProject(string projectDirectory, IRemoteRepository remoteRepository, IRevLine branchLine, ICommitInfo commit, string modelVersion, string modelDescription)
        {
            IProject result = null;
            IProcess process = processFactory.CreateWithExceptionHandling("Download Project", true);

            string tempDir = "";

            process.AddStep("Download project", false, info =>
            {
                info.ReportMessage("Downloading project from version control server...");
                // A temporary file name is reserved and the file deleted, so the export gets an
                // unused path at which to create the project directory.
                tempDir = PathUtil.GetTempFileName();
                fileSystem.DeleteFile(tempDir);
                IExportOperation operation = versionControlManager.GetOperation<IExportOperation>(remoteRepository.VersionControlSystem);
                var aliasRequest = new ExportRequest(remoteRepository, branchLine, commit.Revision, projectDirectory, tempDir);
                var result2 = operation.Execute(aliasRequest);
                VersionControlError error;
                if (result2.IsError(out error))
                {
                    versionControlErrorManager.HandleErrorInteractive(error);
                    info.Cancelled = true;
                }
            });
            // Searches only the root of tempDir, so it relies on the download step having set
            // tempDir first.
            process.AddStep("Load project", true, info =>
            {
                info.ReportMessage("Loading project...");
                // Exactly one .mpr file must be in the root. Zero or several shows a message and
                // returns, leaving result null.
                string[] files = Directory.GetFiles(tempDir, "*.mpr");
                if (files.Length != 1)
                {
                    Dialogs.Info("There is " + (files.Length == 0 ? "no" : "more than one") + " app (*.mpr) in the root of the app directory.");
                    return;
                }
                string mprPath = files[0];
                // Outside dev mode, a project file from a different modeler version ends the step
                // with result still null.
                if (!devSettingsProvider.IsDevModeEnabled && !this.CheckModelerVersion(mprPath))
                {
                    return;
                }
                LoadResult loadResult = projectFileLoader.Load(info, mprPath, false);
                // Error shows the exception and Cancelled returns quietly. Success stores the
                // form's version and description on the project, which CoreMetadataWriter later
                // writes, then converts it. Only a true conversion result assigns result, and an
                // unknown status throws.
                switch (loadResult.Status)
                {
                    case LoadResultStatus.Error:
                        Dialogs.Info("An error occurred while reading the project file.", loadResult.Exception.ToString());
                        return;
                    case LoadResultStatus.Cancelled:
                        return;
                    case LoadResultStatus.Success:
                        IProject loadedProject = loadResult.Project;
                        loadedProject.ModelVersion = modelVersion;
                        loadedProject.ModelDescription = modelDescription;
                        if (loadedProject.ConvertProject(mprPath, ConversionMode.ModelAndFileSystem))
                        {
                            result = loadedProject;
                            return;
                        }
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            });
            ProgressUtil.Run(process);
            return result;
        }

        /// <summary>
        /// Opens the project file's database to read its stored product version. A mismatch with
        /// the running version, or a StorageException while reading, shows a message and returns
        /// false.
        /// </summary>
        private bool CheckModelerVersion(string projectFilePath)
        {
            try
            {
                Metadata metadata = null;
                // The delegate both assigns metadata and returns it, so the value is available
                // after Database.Do completes.
                Database.Do(projectFilePath, false, delegate(Database db)
                {
                    return metadata = db.RetrieveMetadata();
                });
                if (metadata.ProductVersion != modelerVersionProvider.GetVersionText())
                {
                    var modelerVersion = modelerVersionProvider.GetDisplayVersion(metadata.ProductVersion);
                    string productName = productNameProvider.GetProductNameByVersion(modelerVersion);
                    Dialogs.Info("The project file was created with a different version of " + productName + " (" + modelerVersion + "). Please use that " + productName + " version to create the deployment package.");
                    return false;
                }
            }
            catch (StorageException)
            {
                Dialogs.Info("Zenranix Studio Pro version of the project file could not be determined.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds and runs package steps for the given project and path, returning whether the run
        /// succeeded. It shows no success dialog, so callers report success themselves.
        /// </summary>
        public bool CreateDeploymentArchive(IProject project, string mdaFilePath)
        {
            IProcess process = this.processFactory.CreateWithExceptionHandling("Create Deployment Package", true);
            this.deploymentProcessBuilderFactory.CreateProcessBuilder(project).AddPackageSteps(process, mdaFilePath, false);

            return this.RunProcess(process, "creating a deployment package", true);
        }
    }
}
