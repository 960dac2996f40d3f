/*
 * Hosts the merge wizard and returns what it produced. The constructor builds a single
 * SvnMergeParameters from the project, the candidate branches and the Sprintr flag. ShowDialog
 * creates the wizard page with the stored services and that same parameters object. It returns the
 * parameters and the page's chosen merge type when the dialog is confirmed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.MergeForm;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
	public class RevMergeForm : WizardFormSpec
	{
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly ISvnConnector svnConnector;
		private readonly ISvnExceptionHandler svnExceptionHandler;
		private readonly IOptionProvider optionProvider;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IBranchLineManager branchLineManager;
		private readonly SvnMergeParameters mergeParameters;

		public RevMergeForm(IProject project, ILocalCheckoutFactory localCheckoutFactory, ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler, IOptionProvider optionProvider, IAnalyticsEventManager analyticsEventManager, IBranchLineManager branchLineManager, IEnumerable<IRevLine> branches, bool isSprintrProject)
		{
			this.localCheckoutFactory = localCheckoutFactory;
			this.svnConnector = svnConnector;
			this.svnExceptionHandler = svnExceptionHandler;
			this.optionProvider = optionProvider;
			this.analyticsEventManager = analyticsEventManager;
			this.branchLineManager = branchLineManager;
			this.mergeParameters = new SvnMergeParameters(project, branches, isSprintrProject);
		}

		/// <summary>
		/// Width is 480, applied to the client area because UseWidthForClientWidth is true.
		/// </summary>
		public override int Width
		{
			get { return 480; }
		}

		public override bool UseWidthForClientWidth
		{
			get { return true; }
		}

		/// <summary>
		/// Zero sets no minimum height.
		/// </summary>
		protected override int MinimumHeight
		{
			get { return 0; }
		}

		protected override string FinishCaption
		{
			get { return Resources.MergeForm_FinishButton_Caption; }
		}

		protected override string BackCaption
		{
			get { return "< &Back"; }
		}

		protected override string NextCaption
		{
			get { return "&Next >"; }
		}

		public override string HelpPageName => "merge-dialog";

		public Option<(SvnMergeParameters Parameters, RevMergeFormType Action)> ShowDialog()
		{
			var revMergeForm = new RevMergeWizardForm(localCheckoutFactory, svnConnector, svnExceptionHandler, optionProvider, analyticsEventManager, branchLineManager, mergeParameters);
			// The page must be attached with SetForm before the dialog is shown, because the
			// wizard displays and edits through it.
			SetForm(revMergeForm);

			if (DialogUtils.ShowDialog(this))
				return Option.Some<(SvnMergeParameters Parameters, RevMergeFormType Action)>((mergeParameters, revMergeForm.RevMergeFormType));

			// Option.None means the dialog was not confirmed.
			return Option.None;
		}
	}
}
