/*
 * Adapts the advanced merge for porting a fix from a maintenance line, with a switch between one
 * revision and a revision range. In single mode one selector sets both start and end to the same
 * commit, so the merge covers exactly that revision. In multiple mode an end selector is added,
 * and it carries the inherited end-revision validation. Loading commits, picking revisions and the
 * finish checks all come from AdvancedMergeForm and its base.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
	class PortFixForm : AdvancedMergeForm
	{
		public const string MULTIPLE_REVISIONS_LABEL = "Please select the revisions containing the changes you want to merge. If you want to merge all changes in the branch, you simply select the first and the last revision of the branch. There is no need to select the 'Create branch' revision.";

		/// <summary>
		/// Starts in single-revision mode. The help text, the selector caption and whether an end
		/// selector exists are all read from this flag when CollectControls runs.
		/// </summary>
		bool singleCommit = true;

		public PortFixForm(ILocalCheckoutFactory localCheckoutFactory, ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler, IAnalyticsEventManager analyticsEventManager, SvnMergeParameters mergeParameters)
			: base(localCheckoutFactory, svnConnector, svnExceptionHandler, analyticsEventManager, mergeParameters) { }

		public override RevMergeFormType MergeFormType { get { return RevMergeFormType.PortFix; }}
		public override string GetDescription(){ return "Port a fix from a maintenance branch line to the main line."; }
		public override string GetName() { return "Port fix"; }

		public override void CollectControls(IGroup grp, WizardFormSpec controller)
		{
			AddInformation(grp);

			var grpMerge = AddMergeBox(grp);
			AddLineSelector(grpMerge, Resources.MergeForm_BranchToMergeFromComboBox_Name, mergeParameters.Branches);
			grpMerge.AddRadioButtonsBool("Merge changes from", "One revision", "Multiple revisions", false)
				.Get(() => singleCommit)
				.Set(v => singleCommit = v);
			var helpText = singleCommit
				? "Please select the revision containing the changes you want to merge. NOTE: A revision contains the changes of one commit. If you want to merge a whole branch back to the trunk, please select 'Multiple revisions'."
				: MULTIPLE_REVISIONS_LABEL;
			grpMerge.AddLabel(helpText).IndentControlMargin();

			var startRevisionName = singleCommit ? "revision" : "start revision";
			// Setting the end together with the start keeps a valid one-revision range in single
			// mode. In multiple mode the end is pre-filled with the start and can then be changed;
			// picking 240 gives 240..240 until another end is chosen.
			grpMerge.AddSelector<ICommitInfo>(startRevisionName.UpperCaseFirst(), SelectCommit)
				.Get(() => StartCommit)
				.Set(v => { StartCommit = v; EndCommit = v; })
				.Validate(() => StartCommit != null ? null :
					Validation.FromString(ValidationType.BlockingError, "Please choose the " + startRevisionName + ".")
				);

			// The end selector is added only for ranges, so in single mode the range stays
			// start..start.
			if(!singleCommit)
				AddEndCommitSelector(grpMerge);
		}

		/// <summary>
		/// Same check as the inherited picker, with a message that asks for a branch line.
		/// </summary>
		protected override SelectorResult<ICommitInfo> SelectCommit(object arg)
		{
			if (Branch == null)
			{
				Dialogs.Info("Please select a branch line first.");
				return SelectorResult.Cancel<ICommitInfo>();
			}
			return SelectCommitHelper();
		}
	}
}
