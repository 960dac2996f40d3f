/*
 * Holds the state of a form for choosing a development line, a revision and a new model version
 * number for an MDA file. The constructor seeds a default branch, no commit and version 1.0.0.
 * Init must then succeed, signing in for online projects and loading branch, commit and
 * tagged-version data, before CollectControls builds the controls, since they read that data.
 * Setters bound to the controls keep the fields consistent: changing the branch clears the
 * revision and proposes that branch's latest tag, and changing a higher version part resets the
 * lower ones. Version and GetMdaFileName read the result.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Deployment
{
	public class VersionedMdaControl
	{
		private readonly IVersionedMdaDataRetriever versionedMdaDataRetriever;
		private readonly ISignInManager signInManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly IVersionControlForms versionControlForms;
		private readonly IProject project;
		/// <summary>
		/// Optional predicate that a chosen commit must pass; it is also handed to the revision
		/// selection form.
		/// </summary>
		private readonly Func<ICommitInfo, bool> checkCommit;

		private MdaVersion latestVersion;
		private int newMajor;
		private int newMinor;
		private int newPatch;
		private Revision newRevision;
		/// <summary>
		/// Set by Init only for online projects, when the latest commit's author differs from the
		/// signed-in user name.
		/// </summary>
		private bool latestRevisionWasNotCommittedByMe;
		private readonly bool canChangeBranches;
		private VersionedMdaData versionedData;

		public ILocalGitBranch Branch { get; private set; }

		public ICommitInfo Commit { get; private set; }

		public string Description { get; private set; }

		public bool Initialized { get; private set; }

		public VersionedMdaControl(IVersionedMdaDataRetriever versionedMdaDataRetriever, ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, ILocalCheckoutFactory localCheckoutFactory, IVersionControlForms versionControlForms, IProjectFeaturesChecker projectFeaturesChecker, IProject project, Func<ICommitInfo, bool> checkCommit)
		{
			this.versionedMdaDataRetriever = versionedMdaDataRetriever;
			this.signInManager = signInManager;
			this.onlineServicesManager = onlineServicesManager;
			this.localCheckoutFactory = localCheckoutFactory;
			this.versionControlForms = versionControlForms;
			this.project = project;
			this.checkCommit = checkCommit;
			latestVersion = null;
			// Without version control, or when no local checkout can be created, there is no
			// branch.
			Branch = onlineServicesManager.IsVersionControlled(project) ? localCheckoutFactory.TryCreate(project.FilePath).ValueOrDefault().Item2 : null;
			canChangeBranches = projectFeaturesChecker.CanRetrieveRemoteBranchCommits(project.FilePath);
			SetCommit(null);
			newMajor = 1;
			newMinor = 0;
			newPatch = 0;
			Description = "";
		}

		/// <summary>
		/// Built fresh on each read; the revision part comes from the selected commit and is null
		/// when none is chosen.
		/// </summary>
		public MdaVersion Version => new MdaVersion(newMajor, newMinor, newPatch, newRevision);

		public bool Init()
		{
			bool isOnlineProject = onlineServicesManager.IsSprintrProject(project);
			if (isOnlineProject)
			{
				if (!signInManager.SignIn())
				{
					return false;
				}
			}
			// On failure Init returns false, leaving Initialized false and the loaded data unset.
			Result<VersionedMdaData> versionData = versionedMdaDataRetriever.RetrieveMdaInformation(project.FilePath, project.ProjectDir);
			if (versionData.Failed)
			{
				return false;
			}
			versionedData = versionData.Value;
			// Preselects the latest commit, which also sets the revision part of Version.
			SetCommit(versionedData.LatestCommit);
			latestRevisionWasNotCommittedByMe = isOnlineProject && Commit.Author != signInManager.RetrieveUserName().ValueOrDefault();
			UpdateLatestVersion();
			Initialized = true;
			return true;
		}

		public void OnShown(IUIFrameworkControl uiControl)
		{
			// A preselected commit that fails the check is cleared and the UI rebuilt so the user
			// must pick one; the warning about another author only appears when no commit was
			// cleared.
			if (Commit != null && checkCommit != null && !checkCommit(Commit))
			{
				SetCommit(null);
				uiControl.RebuildContents();
			}
			else if (latestRevisionWasNotCommittedByMe)
			{
				Dialogs.Warning("The latest revision was not committed by you. Please keep this in mind when selecting the revision.");
			}
		}

		public void CollectControls(IGroup container)
		{
			var source = container.AddGroupBox("Source");
			// Changing the development line clears the revision and re-proposes the version
			// numbers from that line's latest tag; the combo box is editable only when remote
			// branch commits can be retrieved.
			source
				.AddComboBox("Development line", versionedData.Branches, b => b.Caption)
				.Get(() => Branch)
				.Set(v =>
				{
					Branch = v;
					SetCommit(null);
					UpdateLatestVersion();
				})
				.Editable(canChangeBranches);
			source
				.AddSelector<ICommitInfo>("Revision", SelectCommit, null)
				.Get(() => Commit)
				.Set(SetCommit)
				.Validate(() => Commit == null ? Validation.FromString(ValidationType.Error, "Please choose the revision.") : null);

			var modelVersion = container.AddGroupBox("Model Version");
			if (latestVersion == null)
			{
				modelVersion.AddLabel("This development line does not have any tagged versions yet.");
			}
			else
			{
				modelVersion.AddLabel("The latest tagged version of this development line is " + latestVersion + ".");
			}
			var table = modelVersion.AddTable();

			ColumnSpec labelColumn = table.AddColumnMarginColumn();
			labelColumn.AddLabel(" ");
			labelColumn.AddLabel("New version");

			ColumnSpec majorVersionColumn = table.AddColumn(ColumnWidth.AutoExpand);
			majorVersionColumn.AddLabel("Major");
			// Changing the major number resets minor and patch, so 2.3.4 becomes 3.0.0 when the
			// major is set to 3; the minor setter below likewise resets only the patch.
			majorVersionColumn.AddNumericUpDown("MajorNumber", 0, int.MaxValue, 1)
				.Get(() => newMajor)
				.Set(v =>
				{
					newMajor = v;
					newMinor = 0;
					newPatch = 0;
				})
				.Width(0)
				.ShowLabel(false);

			table.AddSpacing();

			ColumnSpec minorVersionColumn = table.AddColumn(ColumnWidth.AutoExpand);
			minorVersionColumn.AddLabel("Minor");
			minorVersionColumn.AddNumericUpDown("MinorNumber", 0, int.MaxValue, 1)
				.Get(() => newMinor)
				.Set(v =>
				{
					newMinor = v;
					newPatch = 0;
				})
				.Width(0)
				.ShowLabel(false);

			table.AddSpacing();

			ColumnSpec patchVersionColumn = table.AddColumn(ColumnWidth.AutoExpand);
			patchVersionColumn.AddLabel("Patch");
			patchVersionColumn.AddNumericUpDown("PatchNumber", 0, int.MaxValue, 1)
				.Get(() => newPatch)
				.Set(v => newPatch = v)
				.Width(0)
				.ShowLabel(false);

			table.AddSpacing();

			ColumnSpec revisionColumn = table.AddColumn(ColumnWidth.AutoExpand);
			revisionColumn.AddLabel("Revision");
			// Display only: it has a getter but no setter, since the revision follows the chosen
			// commit.
			revisionColumn.AddTextBox("RevisionValue", 0, true)
				.Get(() => newRevision?.ToString())
				.Width(0)
				.ShowLabel(false);

			table.AddColumn(100, false);
		
			modelVersion.AddMultilineTextBox("Description", 2, readOnly:true)
				.Get(() => Description)
				.Set(v => Description = v);
		}

		private void UpdateLatestVersion()
		{
			// TryGetValue leaves latestVersion null when the branch has no tagged version, which
			// makes the proposal 1.0.0. Otherwise the proposal copies the latest tag unchanged,
			// with its Build part used as the patch, so the user raises it by hand.
			versionedData.LatestVersions.TryGetValue(Branch, out latestVersion);
			MdaVersion proposedVersion = latestVersion ?? new MdaVersion(1, 0, 0, Revision.Num(0));

			newMajor = proposedVersion.Major;
			newMinor = proposedVersion.Minor;
			newPatch = proposedVersion.Build;
		}

		private SelectorResult<ICommitInfo> SelectCommit(ICommitInfo commitInfo)
		{
			bool isOnlineServicesProject = onlineServicesManager.IsSprintrProject(project);
			// Opens the revision form on the checkout's first item, limited to the current branch
			// and filtered by the same commit check.
			return versionControlForms.ShowSelectRevisionForm(localCheckoutFactory.TryCreate(project.FilePath).Value.Item1, Branch, isOnlineServicesProject, checkCommit);
		}

		private void SetCommit(ICommitInfo commit)
		{
			Commit = commit;
			newRevision = commit?.Revision;
		}

		public string GetMdaFileName()
		{
			// Combines the project name with the string form of Version, so the name changes as
			// the user edits the numbers or the revision.
			return $"{project.Name}_{Version}.mda";
		}
	}
}
