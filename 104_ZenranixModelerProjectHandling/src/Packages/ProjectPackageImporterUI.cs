/*
 * Drives a package import from the UI. It asks the user for the target project in a form, requires
 * sign-in when a new Sprintr project is chosen, warns about files that would be overwritten,
 * closes the current project, and then hands the zip to the project package importer. The
 * form-based overload builds a CreateProjectConfig and delegates to the config overload, which the
 * creators call directly. Outcomes come back as ImportPackageStatus: Cancelled when the user backs
 * out; Failure for an invalid zip, a package error, a project that does not close, or a Sprintr
 * error; and Success once the importer returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling.Packages
{
	[Service]
	internal class ProjectPackageImporterUI : IProjectPackageImporterUI
	{
		private readonly IFileSystem fileSystem;

		private readonly IProjectPackageImporter projectPackageImporter;

		private readonly IModelerPackageImporter modelerPackageImporter;

		private readonly IImportProjectFormFactory importProjectFormFactory;

		private readonly IDialogs dialogs;

		private readonly ISignInManager signInManager;

		private readonly IPackageImporter packageImporter;

		private readonly IModelerSettingsManager modelerSettingsManager;

		private readonly IDevSettingsProvider devSettingsProvider;

		private readonly IProjectCloser projectCloser;

		public ProjectPackageImporterUI(IFileSystem fileSystem, IProjectPackageImporter projectPackageImporter, IModelerPackageImporter modelerPackageImporter, IImportProjectFormFactory importProjectFormFactory, IDialogs dialogs, ISignInManager signInManager, IPackageImporter packageImporter, IModelerSettingsManager modelerSettingsManager, IDevSettingsProvider devSettingsProvider, IProjectCloser projectCloser)
		{
			this.fileSystem = fileSystem;
			this.projectPackageImporter = projectPackageImporter;
			this.modelerPackageImporter = modelerPackageImporter;
			this.importProjectFormFactory = importProjectFormFactory;
			this.dialogs = dialogs;
			this.signInManager = signInManager;
			this.packageImporter = packageImporter;
			this.modelerSettingsManager = modelerSettingsManager;
			this.devSettingsProvider = devSettingsProvider;
			this.projectCloser = projectCloser;
		}

		public ImportPackageStatus Import(string packageFilePath, string suggestedNewProjectName, bool isAppStoreDownload, string processTitle)
		{
			// The last argument is true unless dev mode is on and new projects are set to be
			// local, the same rule the Marketplace creator uses for IsSprintrProject.
			ImportProjectForm form = importProjectFormFactory.CreateImportProjectForm(suggestedNewProjectName, isAppStoreDownload, !devSettingsProvider.IsDevModeEnabled || !modelerSettingsManager.Settings.NewProjectsLocal);
			if (!DialogUtils.ShowEtoDialog(form))
			{
				return ImportPackageStatus.Cancelled;
			}
			// Sign-in is required only when the form chose to create a new Sprintr project. A
			// declined sign-in counts as Cancelled, not Failure.
			if (form.UploadProjectInfo is CreateNewSprintrProjectInfo && !signInManager.SignIn())
			{
				return ImportPackageStatus.Cancelled;
			}
			// With no UploadProjectInfo the suggested name is kept; otherwise the name chosen in
			// the form is used. Imports started from the form pass isNewProject as false.
			CreateProjectConfig config = new CreateProjectConfig((form.UploadProjectInfo == null) ? suggestedNewProjectName : form.UploadProjectInfo.ProjectName, form.ProjectDirectory, form.UploadProjectInfo);
			return Import(packageFilePath, config, processTitle, isNewProject: false);
		}

		public ImportPackageStatus Import(string packageFilePath, CreateProjectConfig config, string processTitle, bool isNewProject)
		{
			try
			{
				using ZipFile zipFile = packageImporter.ReadZipFile(packageFilePath);
				ModelerPackage package = modelerPackageImporter.ReadPackageXml(zipFile, PackageType.Project);
				// If the user declines to overwrite existing files, the import is cancelled before
				// the open project is closed.
				if (!CheckExistingFiles(package, config.ProjectDirectory))
				{
					return ImportPackageStatus.Cancelled;
				}
				// If the current project does not close, the import stops with Failure before
				// anything is extracted.
				if (!projectCloser.CloseProject(false))
				{
					return ImportPackageStatus.Failure;
				}
				return ImportPackage(config, zipFile, package, processTitle, isNewProject);
			}
			catch (BadZipFileException ex2)
			{
				dialogs.Info("The file '" + packageFilePath + "' is not a valid package.", ex2.ToString());
				return ImportPackageStatus.Failure;
			}
			catch (PackageException ex3)
			{
				dialogs.Info(ex3.Message, ex3.ToString());
				return ImportPackageStatus.Failure;
			}
		}

		private bool CheckExistingFiles(ModelerPackage package, string destinationPath)
		{
			// Collects the package paths that already exist under the destination. For example, if
			// a package holds a.xml and b.xml and only a.xml exists, the overwrite form lists
			// a.xml alone, and its answer decides the result.
			List<string> collection = package.FilePaths.Where((string p) => fileSystem.FileExists(Path.Combine(destinationPath, p))).ToList();
			if (!collection.Any())
			{
				return true;
			}
			return OverwriteFilesForm.Show(collection);
		}

		private ImportPackageStatus ImportPackage(CreateProjectConfig config, ZipFile zipFile, ModelerPackage package, string processTitle, bool isNewProject)
		{
			try
			{
				// The project returned by the importer is not used, so Success here means only
				// that no exception escaped the import.
				projectPackageImporter.Import(config, zipFile, package, processTitle, isNewProject);
				return ImportPackageStatus.Success;
			}
			catch (ProgressException ex) when (ex.InnerException is SprintrAuthenticationException)
			{
				dialogs.Info("It appears that you do not have access to the Zenranix Platform online services." + Environment.NewLine + Environment.NewLine + "Note: if you changed your password recently, please sign out, sign in with the new password and retry this operation.");
				return ImportPackageStatus.Failure;
			}
			catch (ProgressException ex2) when (ex2.InnerException is SprintrConnectorException)
			{
				dialogs.Info("An error occurred while creating the project.", ex2.InnerException.ToString());
				return ImportPackageStatus.Failure;
			}
		}
	}
}
