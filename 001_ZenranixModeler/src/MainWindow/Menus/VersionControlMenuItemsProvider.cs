/*
 * Supplies the sixteen entries of the version control menu and keeps their enabled and visible
 * state in step with the open project. The constructor builds every entry once, numbering them in
 * display order. It subscribes to settings, Sprintr, project open/close and project-settings
 * change events, and each of these funnels into DisableProjectItems to recompute state.
 * GetMenuItems hands out the same instances in the same order, so later state changes reach items
 * already shown. Each click handler forwards to one injected service, mostly with
 * projectManager.Project, and relies on the enabled state to keep project-bound actions
 * unavailable when they do not apply.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.ProjectHandling;
using Zenranix.Modeler.ProjectHandling.Branches;
using Zenranix.Modeler.ProjectHandling.Checkout;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.MainWindow.Menus
{
	[Service]
	internal class VersionControlMenuItemsProvider : IMenuItemsProvider
	{
		private readonly IProjectManager projectManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly IVersionControlManager versionControlManager;
		private readonly IUpdaterUI updaterUI;
		private readonly IVersionControlForms versionControlForms;
		private readonly IRevCommitter revCommitter;
		private readonly IProjectCheckouterUI projectCheckouterUI;
		private readonly IProjectOpenerUI projectOpenerUI;
		private readonly IProjectUploaderUI projectUploaderUI;
		private readonly IBranchUIDispatcher branchUIDispatcher;
		private readonly IRevMerger revMerger;
		private readonly IProjectReverter projectReverter;
		private readonly IRevSnapshotterUI revSnapshotterUI;
		/// <summary>
		/// Menu entries built once in the constructor; separators count as entries and take up an
		/// ordering index too.
		/// </summary>
		private readonly MenuItemViewModel mnuTeamUpdate;
		private readonly MenuItemViewModel mnuTeamCommit;
		private readonly MenuItemViewModel mnuTeamPush;
		private readonly MenuItemViewModel mnuTeamShowChangesOnDisk;
		private readonly SeparatorMenuItemViewModel separatorMenuItem1;
		private readonly MenuItemViewModel mnuTeamHistory;
		private readonly SeparatorMenuItemViewModel separatorMenuItem2;
		private readonly MenuItemViewModel mnuTeamDownload;
		private readonly MenuItemViewModel mnuTeamUpload;
		private readonly SeparatorMenuItemViewModel separatorMenuItem3;
		private readonly MenuItemViewModel mnuTeamBranchManager;
		private readonly MenuItemViewModel mnuTeamMerge;
		private readonly MenuItemViewModel mnuTeamReverseMerge;
		private readonly MenuItemViewModel mnuRevertAll;
		private readonly SeparatorMenuItemViewModel separatorMenuItem4;
		private readonly MenuItemViewModel mnuAddDataSnapshot;

		public VersionControlMenuItemsProvider(
			IModelerSettingsManager modelerSettingsManager,
			ISprintrProjectUpdater sprintrProjectUpdater,
			IProjectManager projectManager,
			IOnlineServicesManager onlineServicesManager,
			IVersionControlManager versionControlManager,
			IUpdaterUI updaterUI,
			IVersionControlForms versionControlForms,
			IRevCommitter revCommitter,
			IProjectCheckouterUI projectCheckouterUI,
			IProjectOpenerUI projectOpenerUI,
			IProjectUploaderUI projectUploaderUI,
			IBranchUIDispatcher branchUIDispatcher,
			IRevMerger revMerger,
			IProjectReverter projectReverter,
			IRevSnapshotterUI revSnapshotterUI
			)
		{
			this.projectManager = projectManager;
			this.onlineServicesManager = onlineServicesManager;
			this.versionControlManager = versionControlManager;
			this.updaterUI = updaterUI;
			this.versionControlForms = versionControlForms;
			this.revCommitter = revCommitter;
			this.projectCheckouterUI = projectCheckouterUI;
			this.projectOpenerUI = projectOpenerUI;
			this.projectUploaderUI = projectUploaderUI;
			this.branchUIDispatcher = branchUIDispatcher;
			this.revMerger = revMerger;
			this.projectReverter = projectReverter;
			this.revSnapshotterUI = revSnapshotterUI;

			// Running position passed as each entry's order; post-increment gives Update 0, Commit
			// 1, Push 2, Show Changes 3, the first separator 4, and so on up to Add Snapshot at
			// 15.
			int i = 0;
			mnuTeamUpdate = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "&Update", UpdateTeamServer);
			mnuTeamCommit = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "C&ommit", CommitChanges);
			mnuTeamPush = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "Push…", Push);
			mnuTeamShowChangesOnDisk = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "Show Changes on D&isk", ShowChangesOnDisk);
			separatorMenuItem1 = new SeparatorMenuItemViewModel(TopLevelMenu.VersionControl, i++);
			mnuTeamHistory = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "&History…", ShowHistory);
			separatorMenuItem2 = new SeparatorMenuItemViewModel(TopLevelMenu.VersionControl, i++);
			mnuTeamDownload = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "&Download from Version Control Server…", Download);
			mnuTeamUpload = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "U&pload to Version Control Server…", Upload);
			separatorMenuItem3 = new SeparatorMenuItemViewModel(TopLevelMenu.VersionControl, i++);
			mnuTeamBranchManager = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "Manage &Branch Lines…", ManageBranchLines);
			mnuTeamMerge = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "&Merge Changes Here…", MergeChanges);
			mnuTeamReverseMerge = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "&Reverse Merge Changes…", ReverseMergeChanges);
			mnuRevertAll = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "Revert All Changes…", RevertAllChanges);
			separatorMenuItem4 = new SeparatorMenuItemViewModel(TopLevelMenu.VersionControl, i++);
			mnuAddDataSnapshot = new MenuItemViewModel(TopLevelMenu.VersionControl, i++, "&Add Snapshot of Data", AddSnapshot);

			// The Sprintr handler and the document handler discard or narrow their event
			// arguments, so all five events end in the same refresh.
			modelerSettingsManager.SettingsSaved += DisableProjectItems;
			sprintrProjectUpdater.SprintrProjectUpdated += s => DisableProjectItems();
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
			projectManager.ProjectDocumentContentsChanged += args => OnProjectDocumentContentsChanged(args.Document);

			// Sets the initial state before any event fires, so entries are correct whether a
			// project is already open or none is.
			DisableProjectItems();
		}

		private void OnProjectOpened(IProject project, bool isNewProject)
		{
			DisableProjectItems();
		}

		/// <summary>
		/// Only a change to the ProjectSettings document triggers a refresh; edits to other
		/// documents leave menu state as it is.
		/// </summary>
		private void OnProjectDocumentContentsChanged(IDocumentBase document)
		{
			if (document is ProjectSettings)
			{
				DisableProjectItems();
			}
		}

		private void OnProjectClosed(IProject p, bool c)
		{
			DisableProjectItems();
		}

		/// <summary>
		/// Recomputes state in three tiers. Upload needs only an open project. The nine repository
		/// entries also need the project to be version controlled. Push is additionally shown only
		/// when the version control manager supports a push operation for the project directory.
		/// Download and Manage Branch Lines are not touched here, so they stay enabled.
		/// </summary>
		private void DisableProjectItems()
		{
			bool hasProject = projectManager.Project != null;
			new[] { mnuTeamUpload }.ForEach(i => i.IsEnabled = hasProject);

			// hasProject is checked first, so IsVersionControlled is never called when no project
			// is open.
			bool isProjectVersioned = hasProject && onlineServicesManager.IsVersionControlled(projectManager.Project);
			new[] { mnuTeamUpdate, mnuTeamCommit, mnuTeamPush, mnuTeamShowChangesOnDisk, mnuTeamHistory, mnuAddDataSnapshot, mnuTeamReverseMerge, mnuTeamMerge, mnuRevertAll }.ForEach(i => i.IsEnabled = isProjectVersioned);

			// Push is hidden rather than disabled, and the && short-circuit keeps ProjectDir from
			// being read when no project is open. Because this line sets only visibility, Push's
			// enabled flag still comes from the versioned check above.
			mnuTeamPush.IsVisible = hasProject && versionControlManager.IsOperationSupported<IPushChangesOperation>(projectManager.Project.ProjectDir);
		}
		private void UpdateTeamServer()
		{
			updaterUI.Update(projectManager.Project, RevOperationSource.SourceMenu);
		}

		private void CommitChanges()
		{
			revCommitter.Commit(projectManager.Project, string.Empty, RevOperationSource.SourceMenu);
		}

		private void Push()
		{
			revCommitter.Push(projectManager.Project);
		}

		private void ShowChangesOnDisk()
		{
			versionControlForms.ShowChangesOnDiskForm();
		}

		private void ShowHistory()
		{
			bool isSprintrProject = onlineServicesManager.IsSprintrProject(projectManager.Project);
			versionControlForms.ShowHistoryForm(isSprintrProject);
		}

		/// <summary>
		/// Checkout returns an Option; the project is opened only when a path was chosen and it is
		/// non-empty, so a cancelled or blank checkout does nothing further.
		/// </summary>
		private void Download()
		{
			Option<string> selectedProject = projectCheckouterUI.CheckoutProject();
			if (selectedProject.HasValue && !string.IsNullOrEmpty(selectedProject.Value))
			{
				projectOpenerUI.OpenProject(selectedProject.Value);
			}
		}

		private void Upload()
		{
			projectUploaderUI.UploadAndOpenExistingProject(projectManager.Project);
		}

		/// <summary>
		/// This entry is never disabled, so it may run with no project open; the project is passed
		/// as an Option rather than directly.
		/// </summary>
		private void ManageBranchLines()
		{
			branchUIDispatcher.ShowBranchManager(Option.From(projectManager.Project));
		}

		private void MergeChanges()
		{
			revMerger.MergeInteractively(projectManager.Project);
		}

		private void ReverseMergeChanges()
		{
			revMerger.ReverseMergeInteractively(projectManager.Project);
		}

		/// <summary>
		/// Unlike the other handlers, no project is passed; the reverter is called with no
		/// arguments.
		/// </summary>
		private void RevertAllChanges()
		{
			projectReverter.RevertProject();
		}

		private void AddSnapshot()
		{
			revSnapshotterUI.CreateSnapshot(projectManager.Project);
		}

		/// <summary>
		/// Lazily yields the shared entries, separators included, in the same order as their
		/// constructor indices: sixteen in all.
		/// </summary>
		public IEnumerable<IMenuItemViewModel> GetMenuItems()
		{
			yield return mnuTeamUpdate;
			yield return mnuTeamCommit;
			yield return mnuTeamPush;
			yield return mnuTeamShowChangesOnDisk;
			yield return separatorMenuItem1;
			yield return mnuTeamHistory;
			yield return separatorMenuItem2;
			yield return mnuTeamDownload;
			yield return mnuTeamUpload;
			yield return separatorMenuItem3;
			yield return mnuTeamBranchManager;
			yield return mnuTeamMerge;
			yield return mnuTeamReverseMerge;
			yield return mnuRevertAll;
			yield return separatorMenuItem4;
			yield return mnuAddDataSnapshot;
		}
	}
}
