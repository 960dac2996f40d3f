/*
 * Defines a dialog that explains how reverting committed changes works and asks for the revision
 * to revert. After the dialog closes, the chosen revision is in Commit, and validation blocks
 * confirming while none is chosen. Each time the selector opens, it takes the repository and
 * branch line of the project's local checkout and shows the revision form on that line.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.View
{
    public class GitRevertCommitForm : DefaultFormSpec
    {
        private readonly IVersionControlForms versionControlForms;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IProject project;
        private readonly bool isSprintrProject;

        public GitRevertCommitForm(
            IVersionControlForms versionControlForms,
            ILocalCheckoutFactory localCheckoutFactory,
            IProject project,
            bool isSprintrProject
            )
        {
            this.versionControlForms = versionControlForms;
            this.localCheckoutFactory = localCheckoutFactory;
            this.project = project;
            this.isSprintrProject = isSprintrProject;
        }

        public override string Title => "Revert Committed Changes";
        /// <summary>
        /// Null until the user picks a revision; set only by the selector control.
        /// </summary>
        public ICommitInfo Commit { get; private set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var informationGroupBox = grp.AddGroupBox("Information");
            informationGroupBox.AddLabel(
                "With this feature you can revert changes that have already " +
                "been committed. Those changes are merged 'in reverse' into " +
                "your working copy. Afterwards, you can inspect and then commit the results." +
                Environment.NewLine + Environment.NewLine +
                "Note: you can not delete revisions that have been committed. " +
                "What this feature does, is apply the changes in reverse so " +
                "that it looks like they never happened.");

            var revertGroupBox = grp.AddGroupBox("Revert committed changes");
            revertGroupBox.AddLabel("Please select the revision containing the changes you want to revert.").IndentControlMargin();

            // The selector delegate gets a control argument it ignores and returns the result of
            // the revision form.
            revertGroupBox.AddSelector<ICommitInfo>("Revision", SelectCommit)
                .Get(() => Commit)
                .Set(v => Commit = v)
                .Validate(() => Commit != null ? null : Validation.BlockingError("Please select the revision to revert."));
        }

        /// <summary>
        /// TryCreate is run on the project file path each time the selector opens, and its Value is
        /// unpacked into the repository and branch line used to list revisions.
        /// </summary>
        private SelectorResult<ICommitInfo> SelectCommit(object arg)
        {
            var (remoteRepository, branchLine) = localCheckoutFactory.TryCreate(project.FilePath).Value;
            return versionControlForms.ShowSelectRevisionForm(remoteRepository, branchLine, isSprintrProject);
        }
    }
}
