/*
 * Detects that the app file was changed by version control outside the tool and, once the user
 * agrees, merges the model changes through a progress process. CheckProjectFileConflicted returns
 * true when there is nothing to merge or a merge marker file already exists, and false when the
 * user cancels or the update fails. Otherwise it returns the process result. Every step shares one
 * RevUpdateState, which carries the conflict's base and head file paths into the two conversion
 * steps. The steps run in a fixed order: backup, load model info, convert base, convert head,
 * merge, refresh the project, then refresh the status cache.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl;

[Service]
public class ProjectFileMergerUI : IProjectFileMergerUI
{
	private readonly IUpdater updater;

	private readonly IVersionControlManager versionControlManager;

	private readonly IFileSystem fileSystem;

	private readonly IStatusCacheManager statusCacheManager;

	private readonly IDialogs dialogs;

	public ProjectFileMergerUI(IUpdater updater, IVersionControlManager versionControlManager, IFileSystem fileSystem, IStatusCacheManager statusCacheManager, IDialogs dialogs)
	{
		this.updater = updater;
		this.versionControlManager = versionControlManager;
		this.fileSystem = fileSystem;
		this.statusCacheManager = statusCacheManager;
		this.dialogs = dialogs;
	}

	public bool CheckProjectFileConflicted(IProject project)
	{
		ProjectVersioningInfo projectVersioningInfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
		if (!projectVersioningInfo.IsVersioned())
		{
			// An unversioned project has no conflict to check, so it counts as fine.
			return true;
		}
		Result<MprConflictInfo> val = versionControlManager.GetOperation<IGetMprConflictInfoOperation>(projectVersioningInfo.VersionControlSystem).Execute(project.FilePath);
		if (val.Failed)
		{
			// When the conflict info cannot be read, any stale merge marker is removed and the
			// file is treated as not conflicted.
			fileSystem.DeleteFile(Path.Combine(project.ProjectDir, MergeMarkerService.MERGE_MARKER_FILE_NAME));
			return true;
		}
		// An existing marker means a merge is already under way, so the user is not asked again.
		if (fileSystem.FileExists(Path.Combine(project.ProjectDir, MergeMarkerService.MERGE_MARKER_FILE_NAME)))
		{
			return true;
		}
		// A ResolvedRepository conflict counts as a merge and anything else as an update. This
		// choice sets both the prompt wording and the labels of the converted files.
		bool flag = val.Value.ConflictType == ConflictType.ResolvedRepository;
		string title = "It appears that you " + (flag ? "merged changes to" : "updated") + " the app file outside of Zenranix Studio Pro. Would you like to merge the model changes now?";
		// Only the exact "Cancel" answer stops the merge. Any other answer, including the default,
		// goes ahead.
		if (dialogs.AskWarning(title, new Zenranix.Modeler.Internationalization.LocalizableString[2] { "Merge the changes", "Cancel" }, "Merge the changes") == "Cancel")
		{
			return false;
		}
		RevUpdateState revUpdateState = new RevUpdateState(project);
		revUpdateState.SetConflictedFilePaths(val.Value);
		revUpdateState.SetIsProjectFileConflicted(conflicted: true);
		Process process = new Process("Merge Changes", allowCancel: false);
		updater.AddBackupProjectStep(process, revUpdateState);
		updater.AddLoadMprInfoStep(process, revUpdateState);
		// The selector reads the path from the state that SetConflictedFilePaths filled above.
		updater.AddConvertFileStep(process, revUpdateState, (RevCheckConflictState s) => s.ConflictBaseFilePath, flag ? "start revision" : "original file");
		updater.AddConvertFileStep(process, revUpdateState, (RevCheckConflictState s) => s.ConflictHeadFilePath, flag ? "end revision" : "their file");
		updater.AddMergeProjectFileStep(process, revUpdateState);
		updater.AddRefreshProjectStep(process, revUpdateState);
		statusCacheManager.AddRefreshStep(process);
		try
		{
			return ProgressUtil.Run(process);
		}
		catch (ProgressException ex) when (ex.InnerException is VersionControlUpdateException)
		{
			dialogs.Info(ex.InnerException.Message, ex.InnerException.ToString());
			return false;
		}
	}
}
