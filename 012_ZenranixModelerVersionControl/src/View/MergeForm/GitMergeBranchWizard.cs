/*
 * Builds and shows the merge wizard around one GitMergeParameters object created from the given
 * branches. ShowDialog puts a GitMergeBranchForm on that same object and runs the dialog. It
 * returns the parameters, with the user's branch choice, only when DialogUtils.ShowDialog reports
 * true, and Option.None otherwise.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.View.Properties;

namespace Zenranix.Modeler.VersionControl.View.MergeForm
{
    // the part's own strings, not the View.Resources of the enclosing namespace
    using Resources = Zenranix.Modeler.VersionControl.View.Properties.Resources;

		internal class GitMergeBranchWizard : WizardFormSpec
		{
				private const int OPTIMIZED_FORM_WIDTH = 480;

				private readonly GitMergeParameters mergeParameters;


				public GitMergeBranchWizard(IEnumerable<IRevLine> branches)
				{
						mergeParameters = new GitMergeParameters(branches);
				}

				public override int Width => OPTIMIZED_FORM_WIDTH;
				/// <summary>
				/// The 480 width is applied to the client area rather than the outer window.
				/// </summary>
				public override bool UseWidthForClientWidth => true;
				protected override int MinimumHeight => 0;

				public override string HelpPageName => "merge-dialog";
				public override string Title => Resources.MergeForm_Title;

				/// <summary>
				/// With the back and next buttons hidden, the wizard is just the form set in
				/// ShowDialog plus its finish button.
				/// </summary>
				protected override bool HasBackButton => false;
				protected override bool HasNextButton => false;
				protected override string FinishCaption => Resources.MergeForm_FinishButton_Caption;

				public Option<GitMergeParameters> ShowDialog()
				{
						var form = new GitMergeBranchForm(mergeParameters);
						SetForm(form);
						return DialogUtils.ShowDialog(this) ? (Option<GitMergeParameters>)mergeParameters : Option.None;
				}
		}
}
