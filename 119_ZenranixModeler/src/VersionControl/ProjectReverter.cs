/*
 * Reverts every local change in the open app's repository. It first checks that there is something
 * to revert and asks for confirmation. It then saves open editors, builds and runs a revert
 * process, and afterwards either reloads the editors or closes the app. The process steps write
 * into a private ProjectRevertState, which DoRevert reads after the run to report errors and to
 * decide whether to close. The model info is loaded before the revert and kept in a closure until
 * the refresh step. The version is read before and after the revert, and a version change cancels
 * the rest of the process.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Status;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl;

[Service]
public class ProjectReverter : IProjectReverter
{
	/// <summary>
	/// Shared between the process steps, which write to it, and DoRevert, which reads it after the
	/// run.
	/// </summary>
	private class ProjectRevertState
	{
		/// <summary>
		/// Set only by the version check step, and makes a failed run close the app.
		/// </summary>
		public bool VersionsMismatchAfterRevert { get; set; }

		/// <summary>
		/// The most recent error recorded by a step. A later step overwrites an earlier one.
		/// </summary>
		public Option<VersionControlErrorContainer> ProcessError { get; set; } = Option.None;
	}

	private readonly IStatusCacheManager statusCacheManager;

	private readonly IUpdateWorker updateWorker;

	private readonly IFileSystem fileSystem;

	private readonly IProcessRunnerFactory processRunnerFactory;

	private readonly IProcessFactory processFactory;

	private readonly IProjectCloser projectCloser;

	private readonly IProjectManager projectManager;

	private readonly IMetadataRetriever metadataRetriever;

	private readonly IDialogs dialogs;

	private readonly IAnalyticsEventManager analyticsEventManager;

	private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

	private readonly ITabbedEditorManager tabbedEditorManager;

	private readonly IDocumentManager documentManager;

	private readonly IProjectRefresher projectRefresher;

	private readonly Zenranix.Modeler.Core.VersionControl.IVersionControlManager versionControlManager;

	private readonly IVersionControlErrorManager versionControlErrorManager;

	private readonly IMergingDocumentsManager mergingDocumentsManager;

	public ProjectReverter(IStatusCacheManager statusCacheManager, IUpdateWorker updateWorker, IFileSystem fileSystem, IProcessRunnerFactory processRunnerFactory, IProcessFactory processFactory, IProjectCloser projectCloser, IProjectManager projectManager, IMetadataRetriever metadataRetriever, IDialogs dialogs, IAnalyticsEventManager analyticsEventManager, IFileSystemPluginRegistry fileSystemPluginRegistry, ITabbedEditorManager tabbedEditorManager, IDocumentManager documentManager, IProjectRefresher projectRefresher, Zenranix.Modeler.Core.VersionControl.IVersionControlManager versionControlManager, IVersionControlErrorManager versionControlErrorManager, IMergingDocumentsManager mergingDocumentsManager)
	{
		this.statusCacheManager = statusCacheManager;
		this.updateWorker = updateWorker;
		this.fileSystem = fileSystem;
		this.processRunnerFactory = processRunnerFactory;
		this.projectCloser = projectCloser;
		this.projectManager = projectManager;
		this.dialogs = dialogs;
		this.analyticsEventManager = analyticsEventManager;
		this.fileSystemPluginRegistry = fileSystemPluginRegistry;
		this.tabbedEditorManager = tabbedEditorManager;
		this.documentManager = documentManager;
		this.projectRefresher = projectRefresher;
		this.versionControlManager = versionControlManager;
		this.processFactory = processFactory;
		this.metadataRetriever = metadataRetriever;
		this.versionControlErrorManager = versionControlErrorManager;
		this.mergingDocumentsManager = mergingDocumentsManager;
	}

	public void RevertProject()
	{
		IProject iProject = projectManager.Project.ThrowIfNull();
		// Asks whether the app file itself has changes.
		Result<bool> val = versionControlManager.GetOperation<IHasChangesByFilePathOperation>(iProject.ProjectDir).Execute(iProject.FilePath);
		if (val.Failed)
		{
			dialogs.Error(val.ErrorMessage);
			return;
		}
		// Lists every change on disk under the app directory. This list is also used later to find
		// added files to delete.
		var val2 = versionControlManager.GetOperation<IGetChangesOnDiskOperation>(iProject.ProjectDir).Execute(iProject.ProjectDir);
		if (ResultOkErrorUtil.IsError(val2, out var error))
		{
			versionControlErrorManager.HandleErrorInteractive(error);
			return;
		}
		// Reports "nothing to revert" only when the app file, the disk and all open documents are
		// unchanged. Any one of them being changed starts the revert.
		if (!val.Value && !val2.OkValue.Any() && !documentManager.IsAnyDocumentModified())
		{
			dialogs.Info(Resources.NothingToRevertMessage);
		}
		else
		{
			// ToList takes a snapshot of the changes as they were before the revert, so the
			// deletion step sees the original additions.
			DoRevert(iProject, val2.OkValue.ToList());
		}
	}

	private void DoRevert(IProject project, IReadOnlyList<FileChange> changes)
	{
		if (dialogs.AskWarning(Zenranix.Modeler.Properties.Resources.RevertAllWarningMessage))
		{
			ProjectRevertState state = new ProjectRevertState();
			// Building the process also reads the current product version. That happens before the
			// editors are saved.
			IProcess process = GenerateRevertProjectProcess(project, changes, state);
			IProcessRunner processRunner = processRunnerFactory.Create(process);
			// Open editors are saved before anything runs, and merging documents stop being
			// tracked so the revert does not disturb them.
			tabbedEditorManager.SaveOpenEditors(project);
			foreach (IDocument mergingDocument in mergingDocumentsManager.GetMergingDocuments())
			{
				mergingDocumentsManager.StopTrackingDocument(mergingDocument.ID);
			}
			bool num = processRunner.Run();
			// An error is reported even when the run succeeds. For example, a failed deletion only
			// records an Info message and does not stop the run.
			if (state.ProcessError.TryGetValue(out var value))
			{
				versionControlErrorManager.HandleInteractive(value.Error, value.Severity);
			}
			if (num)
			{
				analyticsEventManager.SendEvent(() => new RevertAllChangesSuccessfullyEvent());
				documentManager.DiscardUnsavedChanges();
				project.RaiseStructureChanged();
				tabbedEditorManager.LoadOpenEditors(project);
			}
			else
			{
				analyticsEventManager.SendEvent(() => new RevertAllChangesFailureEvent());
				// When the product version changed, the version check cancelled the refresh, so
				// the open app no longer matches the file and is closed.
				if (state.VersionsMismatchAfterRevert)
				{
					projectCloser.CloseProject(false);
				}
			}
		}
	}

	private string GetCurrentVersion(IProject project)
	{
		return metadataRetriever.RetrieveMetadata(project.FilePath).Value.ProductVersion;
	}

	private IProcess GenerateRevertProjectProcess(IProject project, IReadOnlyList<FileChange> changes, ProjectRevertState state)
	{
		IProcess process = processFactory.Create("Revert App", false);
		// Filled by the "Prepare for refresh" step and consumed by the "Refresh app" step, which
		// runs later.
		MprInfo mprInMemory = null;
		// The version before the revert. The version check compares the version after the revert
		// with this value.
		string versionBeforeRevert = GetCurrentVersion(project);
		process.AddStep("Back-up app file", reportsProgress: true, delegate(IProgressInfo info)
		{
			info.ReportMessage("Backing-up app file...");
			updateWorker.BackupProject(project.FilePath);
		});
		process.AddStep("Prepare for refresh", reportsProgress: false, delegate(IProgressInfo info)
		{
			info.ReportMessage("Preparing for refresh...");
			mprInMemory = projectRefresher.LoadMprInfo(project, info);
		});
		process.AddStep("Revert changes", reportsProgress: true, delegate(IProgressInfo info)
		{
			info.ReportMessage("Reverting changes...");
			Result<Nothing, VersionControlError> val = versionControlManager.GetOperation<IRevertAllOperation>(project.ProjectDir).Execute(project.ProjectDir);
			if (ResultOkErrorUtil.IsError(val, out var error))
			{
				state.ProcessError = Option.Some(new VersionControlErrorContainer(error, ErrorSeverity.Error));
				// Records the error for DoRevert and marks the step cancelled.
				info.Cancelled = true;
			}
		});
		process.AddStep("Delete non-versioned files", reportsProgress: true, delegate(IProgressInfo info)
		{
			info.ReportMessage("Deleting non-versioned files...");
			// A failed deletion is recorded at Info severity and does not cancel the step, so the
			// version check still runs.
			if (!DeleteUnversionedAdditions(project, changes))
			{
				state.ProcessError = Option.Some(new VersionControlErrorContainer("Some files could not be deleted.", ErrorSeverity.Info, ""));
			}
		});
		process.AddStep("Check version", reportsProgress: true, delegate(IProgressInfo info)
		{
			info.ReportMessage("Checking version...");
			string currentVersion = GetCurrentVersion(project);
			// For example, if the file read 9.0 before the revert and 9.1 after it, the message is
			// formatted with 9.1 then 9.0 and the step is cancelled.
			if (currentVersion != versionBeforeRevert)
			{
				string message = string.Format(Zenranix.Modeler.Properties.Resources.RevertAllVersionChangedSuccessMessage, currentVersion, versionBeforeRevert);
				state.ProcessError = Option.Some(new VersionControlErrorContainer(message, ErrorSeverity.Info, ""));
				state.VersionsMismatchAfterRevert = true;
				info.Cancelled = true;
			}
		});
		process.AddStep("Refresh app", reportsProgress: false, delegate(IProgressInfo info)
		{
			info.ReportMessage("Refreshing app...");
			// Refreshes against the model info that was captured before the revert, so the refresh
			// can compare the old state with the new one.
			projectRefresher.RefreshProject(mprInMemory, project, info);
		});
		fileSystemPluginRegistry.AddSynchronizeStep(process, () => project, SynchronizeMode.Normal);
		statusCacheManager.AddRefreshStep(process);
		return process;
	}

	private bool DeleteUnversionedAdditions(IProject project, IReadOnlyList<FileChange> changes)
	{
		// Keeps only added changes whose path is not an ignore file according to RevUtil, and
		// takes their full paths.
		IEnumerable<string> source = from s in (from s in changes
				where s.IsAdded
				select s).Where((FileChange s) => !RevUtil.IsIgnoreFile(project, s.FullPath))
			select s.FullPath;
		try
		{
			foreach (string item in source)
			{
				// An added path may be a folder or a file, so both checks run for each path.
				if (fileSystem.DirectoryExists(item))
				{
					fileSystem.DeleteDirectory(item);
				}
				if (fileSystem.FileExists(item))
				{
					fileSystem.DeleteFile(item);
				}
			}
			return true;
		}
		catch (IOException)
		{
			return false;
		}
	}
}
