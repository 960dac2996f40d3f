/*
 * Dialog spec for creating a Git branch line. A source-branch choice and a name text box read and
 * write the presenter's properties directly. Once the dialog is confirmed, it asks the presenter
 * to create the branch.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.View.Properties;
using static Zenranix.Modeler.Utility.Validation;

namespace Zenranix.Modeler.VersionControl.View.Branches
{
    // the part's own strings, not the View.Resources of the enclosing namespace
    using Resources = Zenranix.Modeler.VersionControl.View.Properties.Resources;

    internal class CreateGitBranchForm : DefaultFormSpec
    {
        private readonly ICreateBranchPresenter presenter;

        public CreateGitBranchForm(ICreateBranchPresenter presenter)
        {
            this.presenter = presenter;
        }

        public override string Title
            => "Create Branch Line";

        public override int Width
        {
            get { return 450; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel(Resources.CreateGitBranchInfoMsg);
            // The combo box lists branches by name. Its Refresh button reloads them through the
            // presenter, and validation passes only once a source branch is chosen.
            grp.AddChoiceControl<BranchLineInfo>(Resources.BaseBranchLineSelectionLabel, presenter.GetBranchLines(), b => b.Branch.Name,
                new ComboBoxAndButtonEditController<BranchLineInfo>("Refresh", presenter.RefreshBranches))
                .Get(() => presenter.SourceBranch)
                .Set(v => presenter.SourceBranch = v)
                .Validate(() => presenter.SourceBranch == null ? BlockingError(Resources.NoBranchLineSelectedError) : null);
            grp.AddTextBox(Resources.BranchLineNameLabel)
                .Get(() => presenter.NewBranchName)
                .Set(v => presenter.NewBranchName = v)
                .Focused(true)
                .Validate(presenter.ValidateBranchName);
        }

        /// <summary>
        /// A cancelled dialog yields None without creating anything. Otherwise the presenter's
        /// result is returned, which is also None when creation failed.
        /// </summary>
        public Option<CreateBranchResult> ShowDialog()
            => !this.ShowEtoDialog()
                ? Option.None
                : presenter.CreateBranch();
    }
}
