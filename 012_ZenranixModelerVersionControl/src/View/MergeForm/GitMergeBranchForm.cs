/*
 * Defines the single page of the Git merge dialog, which holds an information label and a combo
 * box of candidate branches. The combo box reads and writes SelectedBranch on the
 * GitMergeParameters passed in. The wizard that owns this page holds the same object, so the
 * chosen branch is there for the wizard once the dialog closes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.View.Properties;

namespace Zenranix.Modeler.VersionControl.View.MergeForm
{
    // the part's own strings, not the View.Resources of the enclosing namespace
    using Resources = Zenranix.Modeler.VersionControl.View.Properties.Resources;

		internal class GitMergeBranchForm : IFinalWizardForm
		{
				private readonly GitMergeParameters mergeParameters;

				public GitMergeBranchForm(GitMergeParameters mergeParameters)
				{
						this.mergeParameters = mergeParameters;
				}

				public string Title => Resources.MergeForm_Title;

				public void CollectControls(IGroup grp, WizardFormSpec controller)
				{
						grp.AddGroupBox(Resources.MergeForm_InformationGroupBox_Caption).AddLabel(Resources.MergeForm_EntireBranchMerge_Description_Git);
						// Branches are listed by ShortCaption. The validator returns null once a
						// branch is selected and a blocking error while SelectedBranch is null.
						grp.AddGroupBox(Resources.MergeForm_MergeGroupBox_Caption).AddComboBox(Resources.MergeForm_BranchToMergeFromComboBox_Name, mergeParameters.Branches, b => b.ShortCaption)
							.Get(() => mergeParameters.SelectedBranch)
							.Set(SetSelectedBranch)
							.Validate(() => mergeParameters.SelectedBranch != null ? null : Validation.BlockingError(Resources.MergeForm_NoBranchSelectedError));
				}

				public bool OnFinish()
				{
						return true;
				}

				private void SetSelectedBranch(IRevLine selectedBranch)
				{
						mergeParameters.SelectedBranch = selectedBranch;
				}
		}
}
