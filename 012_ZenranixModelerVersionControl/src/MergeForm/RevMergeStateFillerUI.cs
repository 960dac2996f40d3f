/*
 * Fills a merge state with the user's choices by showing the dialog that fits the state's kind.
 * FillData dispatches on the runtime type. SVN states go to the merge wizard or the
 * revert-committed-changes form, and Git states go to the branch wizard or the revert-commit form.
 * Each path returns false when the user cancels, leaving the state untouched. Otherwise it copies
 * the chosen branch and revisions into the state and returns true.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.View;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl.View.MergeForm;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
	[Service]
	public class RevMergeStateFillerUI : IRevMergeStateFillerUI
	{
		private readonly ISvnConnector svnConnector;
		private readonly ISvnExceptionHandler svnExceptionHandler;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly IVersionControlForms versionControlForms;
		private readonly IOptionProvider optionProvider;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IBranchLineManager branchLineManager;
		private readonly IOnlineServicesManager onlineServicesManager;

		public RevMergeStateFillerUI(ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler, ILocalCheckoutFactory localCheckoutFactory, IVersionControlForms versionControlForms, IOptionProvider optionProvider, IAnalyticsEventManager analyticsEventManager, IBranchLineManager branchLineManager, IOnlineServicesManager onlineServicesManager)
		{
			this.svnConnector = svnConnector;
			this.svnExceptionHandler = svnExceptionHandler;
			this.localCheckoutFactory = localCheckoutFactory;
			this.versionControlForms = versionControlForms;
			this.optionProvider = optionProvider;
			this.analyticsEventManager = analyticsEventManager;
			this.branchLineManager = branchLineManager;
			this.onlineServicesManager = onlineServicesManager;
		}

		public bool FillData(IMergeState state)
		{
			// A null state is rejected up front, and any state that is neither SVN nor Git throws
			// InvalidOperationException.
			if (state == null) throw new ArgumentNullException(nameof(state));
			switch (state)
			{
				case SvnMergeState svnState:
					var isSprintrRepo = onlineServicesManager.IsSprintrProject(svnState.Project);
					return FillSvnData(svnState, isSprintrRepo);
				case GitMergeState gitState:
					return FillGitData(gitState);
				default:
					throw new InvalidOperationException("Invalid Merge State");
			}
		}

		private bool FillSvnData(SvnMergeState state, bool isSprintrProject)
		{
			// Any merge type other than Normal is treated as reverting committed changes.
			if (state.MergeType == MergeType.Normal)
			{
				var wizard = new RevMergeForm(state.Project, localCheckoutFactory, svnConnector, svnExceptionHandler, optionProvider, analyticsEventManager, branchLineManager, state.Branches, isSprintrProject);
				var res = wizard.ShowDialog();
				if (!res.HasValue)
				{
					return false;
				}

				var (mergeParameters, formType) = res.Value;
				// The analytics event is sent before the state is filled, using the form type that
				// the wizard returned.
				analyticsEventManager.SendEvent(() => new SvnMergeInitiatedEvent(formType, mergeParameters));
				state.Branch = mergeParameters.SelectedBranch;
				state.MergeEntireBranch = mergeParameters.IsEntireBranchMerge;
				state.ReintegrateBranch = mergeParameters.ReintegrateBranch;
				// Start and end are stored as revision numbers, taken from the commits the wizard
				// left in the merge parameters.
				state.StartRevision = mergeParameters.StartCommit.Revision.AsNum();
				state.EndRevision = mergeParameters.EndCommit.Revision.AsNum();
			}
			else
			{
				var form = new RevRevertCommittedChangesForm(versionControlForms, localCheckoutFactory, state.Project, isSprintrProject);
				var res = FormSpecUtil.ShowDialog(form, "Revert Committed Changes");

				if (!res)
				{
					return false;
				}
				analyticsEventManager.SendEvent(() => new ReverseMergeInitiatedEvent(form.StartCommit.Revision, form.EndCommit.Revision));
				// A revert works on the line the project is checked out on, so the branch comes
				// from the local checkout, and the revert is never a whole-branch merge.
				state.Branch = localCheckoutFactory.TryCreate(state.Project.FilePath).Value.Item2;
				state.MergeEntireBranch = false;
				state.StartRevision = form.StartCommit.Revision.AsNum();
				state.EndRevision = form.EndCommit.Revision.AsNum();
			}

			return true;
		}

		private bool FillGitData(GitMergeState state)
		{
			// Git merge types other than Normal and Reversed skip both dialogs and return true
			// without changing the state.
			if (state.MergeType == MergeType.Normal)
			{
				var wizard = new GitMergeBranchWizard(state.Branches);
				var res = wizard.ShowDialog();

				if (!res.HasValue)
				{
					return false;
				}

				// the wizard lists the state's own Git branches, so the selection is one of them
				state.Branch = (Api.Branches.ILocalGitBranch)res.Value.SelectedBranch;
			}
			else if (state.MergeType == MergeType.Reversed)
			{
				var form = new GitRevertCommitForm(versionControlForms, localCheckoutFactory, state.Project, onlineServicesManager.IsSprintrProject(state.Project));
				if (!DialogUtils.ShowDialog(form))
				{
					return false;
				}

				// A Git revert records a single commit's revision rather than a range.
				state.Revision = form.Commit.Revision;
			}

			return true;
		}
	}
}
