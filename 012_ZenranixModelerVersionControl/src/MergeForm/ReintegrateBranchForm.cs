/*
 * Wizard page for merging an entire feature branch, and the base class of the partial-merge pages.
 * Every selection lives in the shared SvnMergeParameters through thin pass-through properties, so
 * the caller reads the outcome from that object after the wizard closes. Choosing a line assigns
 * Branch, whose setter runs Init. Init loads merge ranges, working-copy changes and the
 * local-change flag, then fills start and end with the branch's first and last commit. OnFinish
 * blocks the merge when revisions were already merged, or, for a reintegration merge, when the
 * working copy is mixed or has uncommitted changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.Utility.CommandLine;
using SharpSvn;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
	class ReintegrateBranchForm : IFinalWizardForm
	{
		protected const string BRANCH_ERROR_MESSAGE = "Error retrieving information from the selected branch.";
		protected const string SELECT_BRANCH_MESSAGE = "Retrieving branch information...";
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		protected readonly ISvnConnector svnConnector;
		private readonly ISvnExceptionHandler svnExceptionHandler;
		private readonly IAnalyticsEventManager analyticsEventManager;
		protected readonly SvnMergeParameters mergeParameters;

		/// <summary>
		/// Revision ranges already merged into the working copy from the selected line. Init fills
		/// it, and OnFinish and the revision pickers of derived forms read it.
		/// </summary>
		protected SvnMergeRangeCollection mergeRanges;
		// Additional data storage
		ICollection<Change> changes; // Changes between HEAD and local working copy.
		bool hasLocalChanges; // If the local working copy has non-committed changes.

		public ReintegrateBranchForm(ILocalCheckoutFactory localCheckoutFactory, ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler, IAnalyticsEventManager analyticsEventManager, SvnMergeParameters mergeParameters)
		{
			this.localCheckoutFactory = localCheckoutFactory;
			this.svnConnector = svnConnector;
			this.svnExceptionHandler = svnExceptionHandler;
			this.analyticsEventManager = analyticsEventManager;
			this.mergeParameters = mergeParameters;
		}
			
		/// <summary>
		/// Resolves the repository and line of the project's checkout on every call. The factory
		/// result is unwrapped without a check, so the project file must belong to a checkout.
		/// </summary>
		protected (IRemoteRepository repository, IRevLine revLine) GetLocalCheckoutInfo()
		{
			var localCheckout = localCheckoutFactory.TryCreate(mergeParameters.Project.FilePath);
			return (localCheckout.Value.Item1, localCheckout.Value.Item2);
		}

		public virtual RevMergeFormType MergeFormType{ get{ return RevMergeFormType.Feature; } }

		public virtual void Init()
		{
			// A feature merge takes the whole branch, so the range spans the branch's full
			// history.
			mergeParameters.IsEntireBranchMerge = true;

			if (Branch != null)
			{
				var (repository, _) = GetLocalCheckoutInfo();
				ProgressUtil.Do(SELECT_BRANCH_MESSAGE, () =>
				{
					mergeRanges = svnConnector.GetMergeRanges(mergeParameters.Project.ProjectDir, repository, Branch);
					changes = svnConnector.GetChanges(mergeParameters.Project.ProjectDir, false, true);
					hasLocalChanges = svnConnector.HasLocalChanges(mergeParameters.Project.ProjectDir);
				});
				// Start is set first, and end only if start succeeded. A failure in either clears
				// the selected branch, which the line selector's validation then reports as
				// missing.
				if (!(SetStartCommit(repository, Branch) && SetEndCommit(repository, Branch)))
					mergeParameters.SelectedBranch = null;
			}
		}

		protected virtual IRevLine Branch
		{
			get { return mergeParameters.SelectedBranch; }
			set 
			{
				mergeParameters.SelectedBranch = value; 
				Init();
			}
		}

		/// <summary>
		/// Takes the latest commit on the line as the end of the range. A version-control failure
		/// is reported through the exception handler and yields false.
		/// </summary>
		bool SetEndCommit(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			try
			{
				EndCommit = svnConnector.GetLastCommit(remoteRepository, branchLine);
				return true;
			}
			catch (VersionControlException ex)
			{
				svnExceptionHandler.HandleVersionControlException(ex, BRANCH_ERROR_MESSAGE);
				return false;
			}
		}

		/// <summary>
		/// Same as SetEndCommit, but takes the line's first commit as the start.
		/// </summary>
		bool SetStartCommit(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			try
			{
				StartCommit = svnConnector.GetFirstCommit(remoteRepository, branchLine);
				return true;
			}
			catch (VersionControlException ex)
			{
				svnExceptionHandler.HandleVersionControlException(ex, BRANCH_ERROR_MESSAGE);
				return false;
			}
		}
			
		/// <summary>
		/// Start and end are stored on the merge parameters, not on the form, so derived forms and
		/// the caller read the same values.
		/// </summary>
		protected ICommitInfo StartCommit
		{
			get{ return mergeParameters.StartCommit; }
			set{ mergeParameters.StartCommit = value; }
		}

		protected ICommitInfo EndCommit
		{
			get{ return mergeParameters.EndCommit; }
			set{ mergeParameters.EndCommit = value; }
		}

		bool ReintegrateBranch
		{
			get{ return mergeParameters.ReintegrateBranch; }
			set{ mergeParameters.ReintegrateBranch = value; }
		}

		protected void AddLineSelector(GroupBoxSpec grpMerge, string lineToMergeFrom, IEnumerable<IRevLine> allowedValues)
		{
			grpMerge.AddComboBox(lineToMergeFrom, allowedValues, b => b.ShortCaption)
				.Get(() => Branch)
				.Set(v =>
				{
					// Both ends are cleared before the new line is assigned, because the Branch
					// setter runs Init. The base Init refills them; the advanced forms leave them
					// empty for the user to choose again.
					StartCommit = EndCommit = null;
					Branch = v;
				})
				.Validate(() => Branch != null ? null :
					Validation.BlockingError(Resources.MergeForm_NoBranchSelectedError)
				);
		}

		public string Title
		{
			get { return Resources.MergeForm_Title; }
		}

		public virtual void CollectControls(IGroup grp, WizardFormSpec controller)
		{
			AddInformation(grp);

			var grpMerge = AddMergeBox(grp);
			AddLineSelector(grpMerge, Resources.MergeForm_BranchToMergeFromComboBox_Name, mergeParameters.Branches);
			AddReintegrateBranchRadios(grpMerge);
		}

		protected static GroupBoxSpec AddMergeBox(IGroup grp)
		{
			return grp.AddGroupBox(Resources.MergeForm_MergeGroupBox_Caption);
		}

		protected void AddInformation(IGroup grp)
		{
			grp.AddGroupBox(Resources.MergeForm_InformationGroupBox_Caption)
				.AddLabel(GetDescription());
		}

		void AddReintegrateBranchRadios(IGroup grp)
		{
			// The reintegration choice is offered only when SvnReintegrationMergeOption is
			// specified. Otherwise ReintegrateBranch keeps whatever value the merge parameters
			// already hold.
			var optionProvider = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IOptionProvider>();
			if (!optionProvider.Options.IsOptionSpecified<SvnReintegrationMergeOption>())
				return;
			
			grp.AddRadioButtonsBool("Reintegrate branch", "Yes", "No", false)
				.Get(() => ReintegrateBranch)
				.Set(v => ReintegrateBranch = v);
			grp.AddLabel("When this option is enabled, only those changes that are unique to the selected branch will be merged." + Environment.NewLine + "NOTE: Reintegration merge can only be performed if the main line is up to date.")
				.IndentControlMargin();
		}

		public virtual string GetDescription()
		{
			return Resources.MergeForm_EntireBranchMerge_Description;
		}

		public virtual string GetName()
		{
			return "Merge feature branch";
		}

		/// <summary>
		/// Returns false when a check fails, after that check has shown its message and sent a
		/// cancellation event. A normal merge checks the chosen revisions against mergeRanges. A
		/// reintegration merge checks for mixed revisions first, and checks for uncommitted changes
		/// only if none were found.
		/// </summary>
		public bool OnFinish()
		{
			if (ReintegrateBranch == false)
			{
				return !AnyRevisionsAlreadyMerged();
			}
			else
			{
				return !AnyMixedRevisions() && !AnyUncommittedChanges();
			}
		}

		bool AnyRevisionsAlreadyMerged()
		{
			// Tests every revision from start to end inclusive against the merged ranges. For
			// example, start 100 and end 103 checks 100, 101, 102 and 103, and a single match is
			// enough to refuse the merge.
			var res = RevisionsBetween(StartCommit.Revision.AsNum(), EndCommit.Revision.AsNum()).Any(revision => SvnUtil.RangesContainRevision(revision, mergeRanges));
			if (res)
			{
				Dialogs.Error("Cannot perform the specified merge, because some selected revisions have already been merged.");
				analyticsEventManager.SendEvent(() => new SvnMergeCanceledEvent(mergeParameters, MergeCancellationReason.RevisionsAlreadyMerged));
			}
			return res;
		}

		bool AnyMixedRevisions()
		{
			// More than one distinct revision among the changes means the working copy is at mixed
			// revisions. No changes, or changes that all share one revision, pass.
			var res = changes.Select(c => c.Revision).Distinct().Count() > 1;
			if (res)
			{
				Dialogs.Info("Cannot perform the specified merge, because some files are not up to date." + Environment.NewLine + Environment.NewLine + "Please update the working copy first and then retry the merge.");
				analyticsEventManager.SendEvent(() => new SvnMergeCanceledEvent(mergeParameters, MergeCancellationReason.MixedRevisions));
			}
			return res;
		}

		bool AnyUncommittedChanges()
		{
			if (hasLocalChanges)
			{
				Dialogs.Error("Cannot perform the specified merge, because the project contains changes that have not been committed yet.");
				analyticsEventManager.SendEvent(() => new SvnMergeCanceledEvent(mergeParameters, MergeCancellationReason.UncommittedChanges));
			}
			return hasLocalChanges;
		}

		/// <summary>
		/// Lazily yields each number from start to end. When start is greater than end, nothing is
		/// yielded and no revision is checked.
		/// </summary>
		static IEnumerable<long> RevisionsBetween(long start, long end) // inclusive
		{
			for (var i = start; i <= end; ++i)
				yield return i;
		}
	}
}
