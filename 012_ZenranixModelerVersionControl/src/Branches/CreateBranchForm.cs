/*
 * Gathers what is needed to create a new branch line: a source (the main line, an existing branch
 * line or a tagged version), a revision or tag from that source, and a name for the new line.
 * CollectControls adds only the controls for the source currently chosen, and their setters write
 * into the private fields. Changing the source or tag proposes a new unique name, until the user
 * types a name of their own. Callers then read SourceUri, SourceCommit, SourceDescription,
 * TargetBranch and NewBranchName, each of which switches on the chosen source. Tags are fetched
 * through a progress dialog the first time the tag source is shown, and kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Extensions;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Branches
{
	/// <summary>
	/// Form for creating branches etc.
	/// </summary>
	[Obsolete("Does not fit with Git.")]
	internal class CreateBranchForm : DefaultFormSpec
	{
		private readonly IVersionControlConnector versionControlConnector;
		private readonly IProgressDialog progressDialog;
		private readonly ISvnExceptionHandler svnExceptionHandler;
		private readonly IVersionControlForms versionControlForms;
		private readonly IBranchLineManager branchLineManager;
		private readonly IRemoteRepository remoteRepository;
		private readonly bool isSprintrProject;

		/// <summary>
		/// Existing branch lines; used to fill the branch combo box, to keep proposed names unique,
		/// to reject duplicate names and to list the existing lines.
		/// </summary>
		private readonly List<BranchLineInfo> branches;
		private BranchSource source;
		private RevTag tag;
		private ICommitInfo trunkCommit;
		private IRevLine branch;
		private ICommitInfo branchCommit;
		private string newBranchName;

		/// <summary>
		/// Set by the text box setter; once true, UpdateNewBranchName stops overwriting the name,
		/// even if the source or tag changes later.
		/// </summary>
		private bool userChangedNewBranchName;
		/// <summary>
		/// Stays null until the tag source is first shown, and also after a failed fetch, so the
		/// next build of the controls tries again.
		/// </summary>
		private ICollection<RevTag> tags;

		public CreateBranchForm(
				IVersionControlConnector versionControlConnector,
				IProgressDialog progressDialog,
				ISvnExceptionHandler svnExceptionHandler,
				IVersionControlForms versionControlForms,
				IBranchLineManager branchLineManager,
				IRemoteRepository remoteRepository,
				List<BranchLineInfo> branches,
				bool isSprintrProject)
		{
			this.svnExceptionHandler = svnExceptionHandler;
			this.versionControlForms = versionControlForms;
			this.branchLineManager = branchLineManager;
			this.remoteRepository = remoteRepository;
			this.branches = branches;
			this.versionControlConnector = versionControlConnector;
			this.progressDialog = progressDialog;
			this.isSprintrProject = isSprintrProject;
			
			source = BranchSource.Trunk;
			tag = null;
			trunkCommit = null;
			branch = null;
			branchCommit = null;
			newBranchName = "";
			userChangedNewBranchName = false;
			// Runs with the Trunk source, so the first proposal is "branch", or "branch_2" if that
			// name is taken.
			UpdateNewBranchName();
		}

		public override string Title
		{
			get { return "Create Branch Line"; }
		}

		public override int Width
		{
			get { return 500; }
		}

		public override string HelpPageName
		{
			get { return "branch-line-manager-dialog"; }
		}

		public Uri SourceUri
		{
			get
			{
				switch (source)
				{
					case BranchSource.Tag:
						// A tag has no rev line, so its URL is the remote URL combined with
						// "tags/" and the tag's version.
						return new Uri(new Uri(remoteRepository.GetRemoteUrl()), string.Format("tags/{0}", tag.Version));
					case BranchSource.Trunk:
						return GetBranchUrl(remoteRepository, branchLineManager.GetMainLine(remoteRepository.VersionControlSystem));
					case BranchSource.Branch:
						return GetBranchUrl(remoteRepository, branch);
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public ICommitInfo SourceCommit
		{
			get
			{
				switch (source)
				{
					case BranchSource.Tag:
						// The tag carries its own commit, so no revision selector is shown for
						// this source.
						return tag.Commit;
					case BranchSource.Trunk:
						return trunkCommit;
					case BranchSource.Branch:
						return branchCommit;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public string SourceDescription
		{
			get
			{
				switch (source)
				{
					case BranchSource.Tag:
						return "tagged version " + tag.Version;
					case BranchSource.Trunk:
						return "the main line";
					case BranchSource.Branch:
						return string.Format("branch line '{0}'", branch.Name);
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public IRemoteRepository Repository
		{
			get { return remoteRepository; }
		}

		public IRevLine TargetBranch
		{
			get { return branchLineManager.CreateBranchRevLine(NewBranchName); }
		}

		/// <summary>
		/// Validation and TargetBranch use the trimmed value, while the text box keeps showing what
		/// was typed.
		/// </summary>
		public string NewBranchName
		{
			get { return newBranchName.Trim(); }
		}
		
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			GroupBoxSpec leftGrp = grp.AddGroupBox("Source");
			leftGrp.AddRadioButtonsEnum<BranchSource>("Create branch from", false)
					.Get(() => source)
					.Set(v =>
					{
						source = v;
						UpdateNewBranchName();
					});
			// Reads source at build time, so only the controls for the current source are added.
			switch (source)
			{
				case BranchSource.Tag:
					// Fetches only while no tags are cached.
					tags = tags ?? GetTags();
					leftGrp.AddComboBox("Tagged version", tags, t => t.Version.ToString())
							.Get(() => tag)
							.Set(v =>
							{
								tag = v;
								UpdateNewBranchName();
							})
							.Validate(() =>
							{
								if (tag == null)
									return Validation.LegacyBlockingError("Please select a tagged version.");
								return null;
							});
					break;
				case BranchSource.Trunk:
					leftGrp.AddSelector<ICommitInfo>(
							"Revision",
							o => SelectCommit(branchLineManager.GetMainLine(remoteRepository.VersionControlSystem)),
							null
						)
						.Get(() => trunkCommit)
						.Set(v => trunkCommit = v)
						.Validate(() =>
				   {
					   if (trunkCommit == null)
						   return Validation.LegacyFromString(ValidationType.Blocking, "Please select a revision.");
					   return null;
				   });
					break;
				case BranchSource.Branch:
					leftGrp.AddComboBox("Branch line", branches.ConvertAll(x => x.Branch), b => b.Name)
							.Get(() => branch)
							.Set(v =>
							{
								branch = v;
								// Any chosen revision belonged to the previous line, so it is
								// cleared, and the revision must be picked again.
								branchCommit = null;
							})
							.Validate(() =>
							{
								if (branch == null)
									return Validation.LegacyBlockingError("Please select a branch line.");
								return null;
							});
					leftGrp.AddSelector<ICommitInfo>(
							"Revision",
							o => SelectCommit(branch),
							null
						)
						.Get(() => branchCommit)
						.Set(v => branchCommit = v)
						.Editable(branch != null)
						.Validate(() =>
				   {
					   if (branchCommit == null)
						   return Validation.LegacyBlockingError("Please select a revision.");
					   return null;
				   });
					
					break;
			}

			GroupBoxSpec rightGrp = grp.AddGroupBox("Branch line");
			rightGrp.AddTextBox("Branch name", null, true)
					.Get(() => newBranchName)
					.Set(v =>
					{
						newBranchName = v;
						userChangedNewBranchName = true;
					})
					.Validate(ValidateBranchName);

			// The list of existing names is only added when there is at least one branch line.
			if (branches.Count > 0)
			{
				rightGrp.AddMultilineTextBox("Existing branch lines", rows: 5)
						.Get(() => branches
								.ConvertAll(b => b.Branch.Name)
								.NewlineSeparated());
			}
		}

		private ICollection<RevTag> GetTags()
		{
			try
			{
				return progressDialog.Do("Retrieving tagged versions...", () => versionControlConnector.GetTags(remoteRepository));
			}
			catch (ProgressException e) when (e.InnerException is VersionControlException connectorException)
			{
				svnExceptionHandler.HandleVersionControlException(connectorException);
				return null;
			}
		}

		private void UpdateNewBranchName()
		{
			if (userChangedNewBranchName)
				return;

			if (source == BranchSource.Tag && tag != null)
			{
				// For a chosen tag, the proposal is the version's ToString(2) text plus "-patch",
				// made unique against the existing lines.
				newBranchName = GetUniqueBranchName(tag.Version.ToString(2) + "-patch");
				return;
			}

			newBranchName = GetUniqueBranchName("branch");
		}

		private string GetUniqueBranchName(string proposedBranchName)
		{
			var ret = proposedBranchName;
			// Suffixes start at 2. For example, with "branch" and "branch_2" taken, the loop tries
			// "branch_2" and returns "branch_3".
			var i = 2;
			while (branches.Exists(b => b.Branch.Name == ret))
				ret = proposedBranchName + "_" + i++;

			return ret;
		}

		private Validation ValidateBranchName()
		{
			// Checks run in this order and stop at the first failure: an empty name, characters
			// not allowed in a file name, then an exact match with an existing line's name.
			if (NewBranchName == "")
				return Validation.LegacyFromString(ValidationType.Blocking, "Please enter a branch name.");
			if (!FileSystemUtil.IsValidFileName(NewBranchName))
				return Validation.LegacyFromString(ValidationType.Blocking, "The branch name includes characters that are not allowed in a file name.");
			if (branches.Exists(b => b.Branch.Name == NewBranchName))
				return Validation.LegacyFromString(ValidationType.Blocking, "A branch line with that name already exists.");
			return null;
		}
		
		private SelectorResult<ICommitInfo> SelectCommit(IRevLine branchLine)
		{
			return versionControlForms.ShowSelectRevisionForm(remoteRepository, branchLine, isSprintrProject);
		}

		private static Uri GetBranchUrl(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			// Plain string concatenation, so RelativeUrl must join directly onto the remote URL.
			// The cast throws InvalidCastException for any line that is not an SvnRevLine.
			return new Uri(remoteRepository.GetRemoteUrl() + ((SvnRevLine)branchLine).RelativeUrl);
		}

		/// <summary>
		/// Trunk is the default source set in the constructor.
		/// </summary>
		private enum BranchSource
		{
			[Description("Main line")]
			Trunk,
			[Description("Branch line")]
			Branch,
			[Description("Tagged version")]
			Tag
		}
	}
}
