/*
 * Describes the branch line manager dialog: an information box, where the app is stored, and a
 * grid of branch lines with create, delete and switch buttons. The grid's rows, each button's
 * action and its enabled state all come from the presenter. The form also hands its cancel action
 * to the presenter, so the presenter can close the dialog itself. ShowDialog ignores how the
 * dialog was closed and returns whatever checkout the presenter recorded.
 */
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.View.Branches.Git
{
    // the part's own strings (the using above), not the View.Resources of the enclosing namespace
    using Resources = Zenranix.Modeler.VersionControl.View.Properties.Resources;

    internal class GitBranchManagerForm : DefaultFormSpec
    {
        private readonly IGitBranchManagerPresenter presenter;

        public GitBranchManagerForm(IGitBranchManagerPresenter presenter)
        {
            this.presenter = presenter;
        }

        public override string Title
            => Resources.BranchManagerFormTitle;

        public override string HelpPageName
            => "branch-line-manager-dialog";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The presenter closes the dialog through the same path as Cancel.
            presenter.SetFormCloseAction(uiForm.Cancel);

            var infoGrp = grp.AddGroupBox(Resources.BranchManagerFormInformationGroupBox);
            infoGrp.AddLabel(Resources.BranchManagerFormInformation);

            CollectAppLocationControls(grp);

            // Evaluated once, when the controls are built. If there were no branch lines at that
            // moment, the grid stays read-only even if a later refresh adds some.
            var isEditable = presenter.GetBranchLines().Any();
            grp.AddGroupBox(Resources.BranchManagerFormBranchLines)
                .AddGrid(
                    Resources.BranchManagerFormBranchLines,
                    presenter.GetBranchLines,
                    config =>
                    {
                        // The caption comes from the presenter rather than the raw branch name.
                        config.AddTextColumn(Resources.BranchManagerFormNameColumnTitle, 150, b => presenter.GetBranchLineCaption(b.Branch));
                        config.AddDateColumn(Resources.BranchManagerFormLastCommitColumnTitle, 200, b => b.LastChanged.ToLocalTime())
                            .Sort(false);

                        config.AddToolNewButton(() => presenter.CreateBranch());
                        config.AddToolDeleteButton(presenter.DeleteBranch)
                            .Enabled(presenter.CanDeleteBranch);
                        config.AddToolCustomButton(Resources.BranchManagerFormSwitchBranch, presenter.SwitchBranch, EtoIcons.RevBranch)
                            .Enabled(presenter.CanSwitchBranch);

                        config.RowsActivated += OnGridRowActivated;
                    },
                    height: 304)
                .ShowLabel(false)
                .Editable(isEditable);
        }

        private void CollectAppLocationControls(IGroup parentGroup)
        {
            var appLocationGroup = parentGroup.AddGroupBox("Where is your App stored?");

            // The presenter reports the app's current location through the out parameter.
            var availableHostingLocations = presenter.GetAvailableHostingLocations(out var currentProjectLocation);
            // Radio buttons appear only when there is more than one location to choose from. They
            // have no setter, so they only display the current value.
            if (availableHostingLocations.Count > 1)
            {
                appLocationGroup.AddRadioButtons("Version Control Type", availableHostingLocations, EnumUtil.GetCaption)
                    .ShowLabel(false)
                    .Get(() => currentProjectLocation);
            }

            // Only TeamServer and PrivateServer are handled; any other type throws while the form
            // is being built.
            switch (currentProjectLocation)
            {
                case VersionControlType.TeamServer:
                    appLocationGroup.AddTextBox("Team Server App")
                    .Get(() => presenter.SprintrProjectName);
                    break;
                case VersionControlType.PrivateServer:
                    appLocationGroup.AddTextBox("App repository address")
                    .Get(() => presenter.RepositoryAddress);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A switch is attempted only when CanSwitchBranch succeeds for the activated rows. Single
        /// then takes the one row and throws if several were passed.
        /// </summary>
        private void OnGridRowActivated(List<BranchLineInfo> branches)
        {
            if (presenter.CanSwitchBranch(branches).Successful)
            {
                presenter.SwitchBranch(branches.Single());
            }
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // Close is the dialog's only button.
            yield return new CloseButton(Resources.BranchManagerFormCloseButton, true, false, false);
        }

        public Option<(IRemoteRepository, IRevLine)> ShowDialog()
        {
            // The dialog's own result is discarded; what counts is the checkout the presenter
            // recorded.
            this.ShowEtoDialog();
            return presenter.BranchCheckout;
        }
    }
}
