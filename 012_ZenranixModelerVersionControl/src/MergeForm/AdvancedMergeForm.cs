/*
 * Lets the user merge any revision range from a chosen line instead of a whole branch. Picking a
 * line in the combo box assigns Branch, whose setter runs Init. Init marks the merge as partial
 * and loads that line's commit history and already-merged ranges under a progress dialog. The
 * start and end selectors then open SelectUnmergedRevisionForm over that data, and every choice is
 * written straight into the shared merge parameters. OnFinish in the base class later checks those
 * parameters against the loaded merge ranges.
 */
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.UIFramework.Wizards;
using SharpSvn;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
	class AdvancedMergeForm : ReintegrateBranchForm
	{
		IEnumerable<ICommitInfo> commits;

		public AdvancedMergeForm(ILocalCheckoutFactory localCheckoutFactory, ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler, IAnalyticsEventManager analyticsEventManager, SvnMergeParameters mergeParameters)
			: base(localCheckoutFactory, svnConnector, svnExceptionHandler, analyticsEventManager, mergeParameters)
		{ }

		protected override IRevLine Branch
		{
			get { return mergeParameters.SelectedBranch; }
			// Assigning a line reloads its data at once through Init, so the revision selectors
			// always browse the history of the current line.
			set
			{
				mergeParameters.SelectedBranch = value; Init(); 
			}
		}

		public override RevMergeFormType MergeFormType { get{ return RevMergeFormType.Advanced; } }
		public override string GetName(){ return "Advanced merge"; }
		public override string GetDescription(){ return "Advanced merge allows merging from the main line to a branch line or from one branch line to another. Use with caution."; }

		public override void Init()
		{
			// Marks the merge as a revision range rather than a whole-branch merge. Unlike the
			// base Init, start and end are not filled here; the user picks them.
			mergeParameters.IsEntireBranchMerge = false;

			if (Branch != null)
			{
				var (repository, _) = GetLocalCheckoutInfo();

				ProgressUtil.Do("Retrieving branch information...", () =>
				{
					try
					{
						commits = svnConnector.GetCommitHistory(repository, Branch);
					}
					catch (VersionControlException)
					{
						Dialogs.Error("Error retrieving information from the selected branch.");
						// The branch is cleared through the field, not the Branch property, so
						// Init is not entered again. The early return also skips loading merge
						// ranges for this line.
						mergeParameters.SelectedBranch = null;
						return;
					}

					mergeRanges = svnConnector.GetMergeRanges(mergeParameters.Project.ProjectDir, repository, Branch);
				});
			}
		}
			
		public override void CollectControls(IGroup grp, WizardFormSpec controller)
		{
			AddInformation(grp);

			var grpMerge = AddMergeBox(grp);
			var depData = mergeParameters.Branches;
			AddLineSelector(grpMerge, "Line to merge from", depData);

			grpMerge.AddLabel("Please select the revisions containing the changes you want to merge. If you want to merge all changes in the branch, you simply select the first and the last revision of the branch. There is no need to select the 'Create branch' revision.").IndentControlMargin();

			grpMerge.AddSelector<ICommitInfo>("start revision".UpperCaseFirst(), SelectCommit)
				.Get(() => StartCommit)
				.Set(v => StartCommit = v)
				.Validate(() => StartCommit != null ? null :
					Validation.FromString(ValidationType.BlockingError, "Please choose the start revision.")
				);

			AddEndCommitSelector(grpMerge);
		}

		protected void AddEndCommitSelector(GroupBoxSpec grpMerge)
		{
			grpMerge.AddSelector<ICommitInfo>("End revision", SelectCommit)
				.Get(() => EndCommit)
				.Set(v => EndCommit = v)
				.Validate(ValidateEndCommit);
		}

		/// <summary>
		/// Equal start and end are accepted and mean a single revision. For example, start 120 with
		/// end 118 is blocked, while start 120 with end 120 passes.
		/// </summary>
		private Validation ValidateEndCommit()
		{
			if (EndCommit == null)
				return Validation.FromString(ValidationType.BlockingError, "Please choose the end of the revision range.");
			else if (StartCommit != null && EndCommit.Revision.AsNum() < StartCommit.Revision.AsNum())
				return Validation.FromString(ValidationType.BlockingError, "The end revision should be greater than or equal to the start revision.");
			return null;
		}
			
		/// <summary>
		/// Without a line there is no history to pick from, so the picker is not opened and a
		/// cancel result is returned instead.
		/// </summary>
		protected virtual SelectorResult<ICommitInfo> SelectCommit(object arg)
		{
			if (Branch == null)
			{
				Dialogs.Info("Please select a line first.");
				return SelectorResult.Cancel<ICommitInfo>();
			}
			return SelectCommitHelper();
		}
		
		protected SelectorResult<ICommitInfo> SelectCommitHelper()
		{
			// An empty range collection is passed when mergeRanges is null, so the revision form
			// always receives a collection.
			var form = new SelectUnmergedRevisionForm(GetLocalCheckoutInfo().repository, Branch, commits, mergeRanges ?? new SvnMergeRangeCollection(), mergeParameters.IsSprintrProject);
			if (!form.Show())
				return SelectorResult.Cancel<ICommitInfo>();

			// Only the underlying commit of the chosen entry is handed back to the selector.
			return SelectorResult.New<ICommitInfo>(form.SelectedCommit.Commit);
		}
	}
}
