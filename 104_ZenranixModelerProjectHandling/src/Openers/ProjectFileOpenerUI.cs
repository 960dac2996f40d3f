/*
 * Opens a project file from disk as one progress-tracked process. After checking that the file
 * exists, closing the current project and taking a file lock, DoOpenProject queues ordered steps
 * and runs them: version check, working-copy upgrade, base-file update, load, conversion, an
 * optional sprint lookup, file-system sync and initialization. The steps share state through
 * fields: CheckProjectVersion fills metadata, LoadProject fills LoadResult, and later steps read
 * both, so load must come before conversion and initialization. A step stops the open by calling
 * RequestCancellation, and openStatus records whether that was a user cancel or a failure. On
 * failure the lock is released; on success the project is announced to the window, editors,
 * plugins and analytics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Metadata = Zenranix.Modeler.Storage.Metadata;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	/// <summary>
	/// One instance serves one path; the steps write metadata, openStatus and LoadResult during
	/// OpenProject, and only openStatus is reset at the start of each call.
	/// </summary>
	internal class ProjectFileOpenerUI : IProjectFileOpenerUI
	{
		private readonly ISignInManager signInManager;
		private readonly IProjectSaver projectSaver;
		private readonly IFileLocker fileLocker;
		private readonly IFileSystem fileSystem;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IVersionControlManager versionControlManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly IBaseFileCacheManager baseFileCacheManager;
		private readonly IDialogs dialogs;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
		private readonly IProductNameProvider productNameProvider;
		private readonly IProjectFileInitializer projectFileInitializer;
		private readonly IProjectAnalyticsEventManager projectAnalyticsEventManager;
		private readonly IMainWindowManager mainWindowManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProjectFileMergerUI projectFileMergerUI;
		private readonly IProjectCloser projectCloser;
		private readonly IProjectManager projectManager;
		private readonly IPluginManager pluginManager;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IMarketRestrictions marketRestrictions;
		
		/// <summary>
		/// Fixed for the life of the opener; after a Save as, the project's FilePath changes but
		/// this field still names the original file.
		/// </summary>
		private readonly string projectFilePath;
		/// <summary>
		/// True when opening a just-created project: the version check receives it, ConvertProject
		/// then converts in place without prompting, and RaiseProjectOpened passes it on.
		/// </summary>
		private readonly bool isNewProject;
		
		/// <summary>
		/// Filled through the out parameter of CheckProjectVersion; ConvertProject and both save
		/// paths read its schema flag, product version and database format, so the version step
		/// must run first.
		/// </summary>
		private Metadata metadata;
		/// <summary>
		/// The status reported when DoOpenProject returns false; steps set it to Cancelled for user
		/// cancels, and otherwise it stays OtherError.
		/// </summary>
		private OpenProjectStatus openStatus;

		/// <summary>
		/// Raised after a model-and-file-system conversion succeeds and before the converted
		/// project is saved.
		/// </summary>
		public event Action<IProject> ProjectConverted;

		/// <summary>
		/// Assigned by LoadProject whatever the load status; the conversion, sprint, sync and
		/// initialize steps read LoadResult.Project, so they depend on the load step having run
		/// first.
		/// </summary>
		public LoadResult LoadResult { get; private set; }

		internal ProjectFileOpenerUI(
			ISignInManager signInManager,
			IProjectSaver projectSaver,
			IFileLocker fileLocker,
			IFileSystem fileSystem,
			ISprintrConnector sprintrConnector,
			IVersionControlManager versionControlManager,
			IOnlineServicesManager onlineServicesManager,
			IBaseFileCacheManager baseFileCacheManager,
			IDialogs dialogs,
			IModelerVersionProvider modelerVersionProvider,
			IFileSystemPluginRegistry fileSystemPluginRegistry,
			IProductNameProvider productNameProvider,
			IProjectFileInitializer projectFileInitializer,
			IProjectAnalyticsEventManager projectAnalyticsEventManager,
			IMainWindowManager mainWindowManager,
			IModelerSettingsManager modelerSettingsManager,
			IProjectFileMergerUI projectFileMergerUI,
			IProjectCloser projectCloser,
			IProjectManager projectManager,
			IPluginManager pluginManager,
			IStatusCacheManager statusCacheManager,
			IMarketRestrictions marketRestrictions,
			ITabbedEditorManager tabbedEditorManager,
			string projectFilePath,
			bool isNewProject)
		{
			this.signInManager = signInManager;
			this.projectSaver = projectSaver;
			this.fileLocker = fileLocker;
			this.fileSystem = fileSystem;
			this.sprintrConnector = sprintrConnector;
			this.versionControlManager = versionControlManager;
			this.onlineServicesManager = onlineServicesManager;
			this.baseFileCacheManager = baseFileCacheManager;
			this.dialogs = dialogs;
			this.modelerVersionProvider = modelerVersionProvider;
			this.fileSystemPluginRegistry = fileSystemPluginRegistry;
			this.productNameProvider = productNameProvider;
			this.projectFileInitializer = projectFileInitializer;
			this.projectAnalyticsEventManager = projectAnalyticsEventManager;
			this.mainWindowManager = mainWindowManager;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectFileMergerUI = projectFileMergerUI;
			this.projectCloser = projectCloser;
			this.projectManager = projectManager;
			this.pluginManager = pluginManager;
			this.statusCacheManager = statusCacheManager;
			this.marketRestrictions = marketRestrictions;
			this.tabbedEditorManager = tabbedEditorManager;

			this.projectFilePath = projectFilePath;
			this.isNewProject = isNewProject;
		}

		
		/// <summary>
		/// Returns FileNotFound, Cancelled, the status left in openStatus, or Success with the
		/// loaded project. Example: if the user picks Cancel in the conversion prompt,
		/// ConvertProject returns false without touching openStatus, so the result is OtherError
		/// with no project.
		/// </summary>
		public OpenProjectResult OpenProject()
		{
			// Start from OtherError so any early exit without an explicit Cancelled reports failure;
			// the cancel paths in the steps overwrite this field.
			this.openStatus = OpenProjectStatus.OtherError;
			
			// Check existence
			if (!fileSystem.FileExists(projectFilePath))
			{
				dialogs.Error("The file " + projectFilePath + " does not exist.");
				return new OpenProjectResult(OpenProjectStatus.FileNotFound, null);
			}
			
			// Close the current project
			if (projectCloser.CloseProject(false) != true)
				return new OpenProjectResult(OpenProjectStatus.Cancelled, null);

			// ThrowIfNull guards against a path with no directory part, such as a root path; the
			// directory is allowed in the file system before any step reads files there.
			var directory = ObjectUtil.ThrowIfNull(Path.GetDirectoryName(projectFilePath));
			this.fileSystem.AddAllowedPath(directory);

			// Lock project file
			bool lockAcquired = this.fileLocker.AcquireLock(projectFilePath);
			// When another instance holds the lock, the user may still continue; lockAcquired then
			// stays false, so the finally block does not release a lock this instance never took.
			if (!lockAcquired)
			{
				// Just a sanity check
				const string warningMessage = "It seems that the app located at '{0}' is already open in another instance of Zenranix Studio Pro. Opening a app more than once is not supported.\r\n\r\nDo you want to open the app anyway?";
				// Any answer other than Cancel, including "Open anyway", continues the open.
				var warningResult = this.dialogs.AskWarning(string.Format(warningMessage, projectFilePath), new Internationalization.LocalizableString[] {"Open anyway", "Cancel"}, "Cancel");
				if (warningResult == "Cancel")
				{
					return new OpenProjectResult(OpenProjectStatus.Cancelled, null);
				}
			}


			// The release sits in finally, so an exception from DoOpenProject also frees the lock
			// before it propagates; on success the lock is kept for the open project.
			bool success = false;
			try
			{
				success = DoOpenProject();
			}
			finally
			{
				if (!success && lockAcquired)
				{
					// cancelled or failed, release lock
					fileLocker.ReleaseLock(projectFilePath);
				}
			}

			if (!success)
			{
				// Reports Cancelled or OtherError depending on what the steps set, so a user cancel is
				// not shown as an error.
				return new OpenProjectResult(openStatus, null);
			}
			
			return new OpenProjectResult(OpenProjectStatus.Success, LoadResult.Project);
		}

		/// <summary>
		/// Returns false if the process is cancelled or fails, or if the merge-conflict check
		/// rejects the project; the post-open notifications run only after both pass.
		/// </summary>
		private bool DoOpenProject()
		{
			// Construct the process
			var process = new Process("Open App", true);
			
			AddCheckProjectVersionStep(process);
			AddUpgradeWorkingCopyStep(process);
			AddConvertProjectBaseFileStep(process);
			AddLoadProjectStep(process);
			AddConvertProjectStep(process);
			// The sprint step is added only when a user is signed in and the stories API is not
			// disabled.
			if (signInManager.IsUserSignedIn && !marketRestrictions.StoriesApiDisabled)
			{
				AddRetrieveCurrentSprintStep(process);
			}
			// The project is passed as a delegate so it is read when the sync step runs, after the
			// load step has set LoadResult; reading it here would find LoadResult still null.
			fileSystemPluginRegistry.AddSynchronizeStep(process, () => LoadResult.Project, SynchronizeMode.ProjectOpen);
			AddInitializeProjectStep(process);

			// Run the process
			bool success = ProgressUtil.Run(process);
			if (!success) return false;
			
			// Clear status text in main window
			mainWindowManager.StatusText = "";

			// Check for file conflicts, note that most conflicts, such as folders or services are also detected when saving files
			if (!AssertNoMergeConflicts()) return false;
			
			// Done
			ModelerCore.Instance.RaiseProjectChanged(LoadResult.Project);
			// After the project-changed event, the tool window layout and the project's previously
			// open editors are restored, then the project-opened notifications go out.
			mainWindowManager.LoadToolWindowsLayout();
			tabbedEditorManager.LoadOpenEditors(LoadResult.Project);
			this.projectManager.RaiseProjectOpened(isNewProject);
			this.pluginManager.HandleProjectOpened(LoadResult.Project);
			this.projectAnalyticsEventManager.RegisterProjectOpened(LoadResult.Project);

			return true;
		}

		private void AddConvertProjectBaseFileStep(IProcess process)
		{
			// Only version-controlled projects are updated; a BaseFileConversionException shows
			// its message and details, then cancels and leaves openStatus at OtherError.
			process.AddStep("Update original app", true, (info) =>
			{
				info.ReportMessage("Updating original app...");
				if (!this.onlineServicesManager.IsVersionControlled(projectFilePath)) return;
				try
				{
					this.baseFileCacheManager.EnsureUpToDate(projectFilePath, info);
				}
				catch (BaseFileConversionException ex)
				{
					dialogs.Error(ex.Message, ex.Details);
					info.RequestCancellation();
				}
			});
		}

		private void AddUpgradeWorkingCopyStep(IProcess process)
		{
			// Does nothing when no upgrade is needed or the version control system offers no
			// upgrade operation; any result other than Failed or UserCancelled lets the open
			// continue.
			process.AddStep("Upgrade working copy", false, (info) =>
			{
				info.ReportMessage("Upgrading working copy...");

				var versioningInfo = this.versionControlManager.GetProjectVersioningInfo(projectFilePath);
				if (!versioningInfo.NeedsUpgrade)
				{
					return;
				}

				var operationOption = this.versionControlManager.TryGetOperation<IUpgradeWorkingCopyOperation>(versioningInfo.VersionControlSystem);
				if (!operationOption.HasValue)
				{
					return;
				}

				switch (operationOption.Value.Execute(projectFilePath))
				{
					// A failure cancels without changing openStatus, so it is reported as
					// OtherError; only UserCancelled is reported as a user cancel.
					case UpgradeWorkingCopyResult.Failed:
						info.RequestCancellation();
						break;
					case UpgradeWorkingCopyResult.UserCancelled:
						openStatus = OpenProjectStatus.Cancelled;
						info.RequestCancellation();
						break;
				}
			});
		}

		private void AddCheckProjectVersionStep(IProcess process)
		{
			process.AddStep("Check app version", false, (info) =>
			{
				info.ReportMessage("Checking app version...");
				if (!CheckProjectVersion()) info.RequestCancellation();
			});
		}
		
		/// <summary>
		/// Writes metadata through the out parameter and maps the initializer status: Success
		/// returns true, and every other status returns false.
		/// </summary>
		public bool CheckProjectVersion()
		{
			var result = projectFileInitializer.CheckProjectVersion(projectFilePath, isNewProject, out metadata);
			if (result == ProcessProjectStatus.Cancelled)
				openStatus = OpenProjectStatus.Cancelled; // set to cancelled, so it isn't silently dismissed
			return result == ProcessProjectStatus.Success;
		}
		
		private void AddLoadProjectStep(IProcess process)
		{
			process.AddStep("Load app", true, (info) =>
			{
				info.ReportMessage("Loading app...");
				if (!LoadProject(info)) info.RequestCancellation();
			});
		}
		
		/// <summary>
		/// Stores the load result before checking the status, so LoadResult is assigned even when
		/// this returns false.
		/// </summary>
		public bool LoadProject(IProgressInfo info)
		{
			var result = projectFileInitializer.LoadProject(projectFilePath, info, out var loadResult);
			LoadResult = loadResult;
			if (result == ProcessProjectStatus.Cancelled)
				openStatus = OpenProjectStatus.Cancelled; // set to cancelled, so it isn't silently dismissed
			return result == ProcessProjectStatus.Success;
		}
		
		private void AddConvertProjectStep(IProcess process)
		{
			process.AddStep("Convert app", true, (info) =>
			{
				info.ReportMessage("Converting app...");
				if (!ConvertProject(info)) info.RequestCancellation();
			});
		}
		
		/// <summary>
		/// Skips conversion only when the schema matches, the project reports that no conversion is
		/// needed, the stored product version equals the running version text, and forceConvert is
		/// false; that path only builds a model baseline. Otherwise a new project converts in place
		/// without asking, and an existing one prompts the user.
		/// </summary>
		public bool ConvertProject(IProgressInfo info = null, bool forceConvert = false)
		{
			// convert project to the latest version when needed
			if (metadata.IsSchemaIdentical && !LoadResult.Project.ConversionNeeded() && metadata.ProductVersion == this.modelerVersionProvider.GetVersionText() && !forceConvert)
				return LoadResult.Project.ConvertProject(projectFilePath, ConversionMode.ModelOnly); // create baseline
			
			// Handle conversion

			if (isNewProject)
			{
				return ConvertAndSave(info, true);
			}

			// "Save as..." is offered only for projects that are not version-controlled; Cancel or
			// any unmatched answer falls to default and returns false without setting openStatus.
			var options = new List<Internationalization.LocalizableString> { "Convert in-place" };
			if (!this.onlineServicesManager.IsVersionControlled(projectFilePath))
				options.Add("Save as...");
			options.Add("Cancel");

			// The stored product version is turned into a display version, which then selects the
			// product name shown in the prompt.
			var version = this.modelerVersionProvider.GetDisplayVersion(metadata.ProductVersion);
			var productName = this.productNameProvider.GetProductNameByVersion(version);
			var message = $"The app was created with version {version} of {productName}. Do you want to convert it?";
			var result = dialogs.AskWarning(message, options, "Save as...");
			switch (result)
			{
				case "Convert in-place":
					return ConvertAndSave(info, true);

				case "Save as...":
					return ConvertAndSave(info, false);

				default:
					return false;
			}
		}

		/// <summary>
		/// A failed model-and-file-system conversion stops before the event and before any save. An
		/// in-place save goes through the initializer with the original database format; otherwise
		/// SaveAs writes a new file.
		/// </summary>
		private bool ConvertAndSave(IProgressInfo info, bool inPlace)
		{
			if (!LoadResult.Project.ConvertProject(projectFilePath, ConversionMode.ModelAndFileSystem))
				return false;

			ProjectConverted?.Invoke(LoadResult.Project);
			
			if (!inPlace) return this.SaveAs(info);

			return projectFileInitializer.SaveInPlace(info, LoadResult.Project, projectFilePath, metadata.DatabaseFormat);
		}

		/// <summary>
		/// If the selection has no directory, for example a null selection, returns false before
		/// touching locks. Otherwise the lock and allowed path move from the original file to the
		/// new one before saving. FilePath changes only after the save succeeds, because
		/// ShowErrorDialog returning true makes this return false.
		/// </summary>
		private bool SaveAs(IProgressInfo info)
		{
			string newProjectFileName = ShowSaveProjectDialog("Save App", "converted", this.projectFilePath);
			var directory = Path.GetDirectoryName(newProjectFileName);
			if (directory == null) return false;
			
			// Change file lock and whitelist
			this.fileLocker.ReleaseLock(projectFilePath);
			this.fileSystem.RemoveAllowedPath(projectFilePath);
			this.fileSystem.AddAllowedPath(directory);
			
			this.fileLocker.AcquireLock(newProjectFileName);
			
			if (this.projectSaver.SaveProject(LoadResult.Project, newProjectFileName, metadata.DatabaseFormat, null, info).ShowErrorDialog()) 
				return false;

			LoadResult.Project.FilePath = newProjectFileName;
			return true;
		}
		
		private string ShowSaveProjectDialog(string title, string suffix, string originalFilePath)
		{
			// Suggests a name next to the original: for folder\Shop.mpr and the suffix
			// "converted", the default is folder\Shop - converted.mpr.
			string path = Path.Combine(Path.GetDirectoryName(originalFilePath) ?? "",
				Path.GetFileNameWithoutExtension(originalFilePath) ?? "") + " - " + suffix + ".mpr";

			string selectedFileName;

			// Repeat file dialog until the user does not try to overwrite this file
			while (true)
			{
				selectedFileName = dialogs.SaveFile(title, "Zenranix Apps (*.mpr)|*.mpr", path);

				// The comparison is an exact string match, so only the same spelling of the
				// original path is rejected; any other result, including null, is returned.
				if (selectedFileName != originalFilePath) { return selectedFileName; }

				dialogs.Error("Overwriting the original app is not allowed.");
			}
		}
		
		private void AddRetrieveCurrentSprintStep(Process process)
		{
			process.AddStep("Retrieve current sprint", false, (info) =>
			{
				info.ReportMessage("Retrieving current sprint...");
				// Skips the lookup when no project ID is linked; a failed sprint lookup leaves
				// Sprint unset and does not cancel the open.
				string projectId = sprintrConnector.GetSprintrProjectID(this.projectFilePath);
				if (string.IsNullOrEmpty(projectId))
				{
					// Not a Sprintr project. Maybe it hasn't been set up yet
					return;
				}
				// Get the current sprint of this project. Even if this fails, don't fail to open the project.
				var result = sprintrConnector.GetCurrentSprint(projectId);
				if (result.Successful)
				{
					LoadResult.Project.Sprint = result.Value;
				}
			});
		}
		
		private void AddInitializeProjectStep(IProcess process)
		{
			process.AddStep("Initialize app", false, (info) =>
			{
				// Makes the project current in the project manager before the status cache is
				// initialized and postprocessing runs; the recent-projects entry uses FilePath,
				// which holds the new path after a Save as.
				var project = LoadResult.Project;
				projectManager.Project = project;
				this.statusCacheManager.Initialize(project, info);
				info.ReportMessage("Initializing app...");
				ProjectUtil.PostprocessProject(project);
				info.ReportMessage("Saving settings...");
				modelerSettingsManager.Settings.AddRecentProject(project.FilePath);
				modelerSettingsManager.SaveSettings();
			});
		}
		
		/// <summary>
		/// When CheckProjectFileConflicted returns false, the just-opened project is closed again
		/// and the open is reported as Cancelled rather than as an error.
		/// </summary>
		private bool AssertNoMergeConflicts()
		{
			// This also detects merge conflicts for documents that were not loaded
			if (!projectFileMergerUI.CheckProjectFileConflicted(LoadResult.Project))
			{
				projectCloser.CloseProject(false);
				this.openStatus = OpenProjectStatus.Cancelled;
				return false;
			}
			return true;
		}
	}
}
