/*
 * Holds the state behind the create-branch dialog and performs the creation. The constructor
 * presets a unique default name and a source branch, and the dialog then edits NewBranchName and
 * SourceBranch. CreateBranch reads both: it fetches the source branch's newest commit and creates
 * the new branch there through the project directory's version control operations. Branch lists
 * always come from the branch manager presenter, so a refresh there is what changes the choices
 * offered here.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.View.Branches.Git;
using System;
using System.Linq;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.VersionControl.View.Properties;
using static Zenranix.Modeler.Utility.Validation;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.View.Branches
{
    // the part's own strings, not the View.Resources of the enclosing namespace
    using Resources = Zenranix.Modeler.VersionControl.View.Properties.Resources;

    internal class CreateGitBranchPresenter : ICreateBranchPresenter
    {
        private readonly IGitBranchManagerPresenter branchManagerPresenter;
        private readonly IBranchLineManager branchLineManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IDialogs dialogs;
        private readonly IProject project;

        public CreateGitBranchPresenter(IGitBranchManagerPresenter branchManagerPresenter, IBranchLineManager branchLineManager, IVersionControlManager versionControlManager, IDialogs dialogs, IProject project)
        {
            this.branchManagerPresenter = branchManagerPresenter;
            this.versionControlManager = versionControlManager;
            this.dialogs = dialogs;
            this.project = project;

            this.branchLineManager = branchLineManager;

            // If the default name already exists among the branch lines, it becomes "name_2", then
            // "name_3", and so on.
            NewBranchName = BranchNameUtils.GetUniqueBranchName(Resources.DefaultNewBranchName, branchManagerPresenter.GetBranchLines().ToList());
            // SourceBranch is still null at this point, so the main line gets preselected.
            UpdateSelection();
        }

        public string NewBranchName { get; set; }

        public BranchLineInfo SourceBranch { get; set; }

        public IReadOnlyList<BranchLineInfo> GetBranchLines()
        {
            return branchManagerPresenter.GetBranchLines();
        }

        public void RefreshBranches()
        {
            // On failure, an error dialog is shown and the current selection is left as it was.
            var retrieveResult = branchManagerPresenter.RetrieveBranches();
            if (retrieveResult.Failed)
            {
                dialogs.Error(Resources.BranchManagerFormFailedToRetrieveBranches, retrieveResult.ErrorMessage);
                return;
            }

            // Re-finds the selected branch by name in the refreshed list.
            UpdateSelection();
        }

        public Option<CreateBranchResult> CreateBranch()
        {
            // Both steps run under a progress indicator, and an error from either step becomes the
            // operation's error result.
            var operationResult = ProgressUtil.Do<Result<CreateBranchResult, VersionControlError>>("Creating branch...", () =>
            {
                // SourceBranch must be set here; the form's validation blocks confirming without
                // it. The new branch starts at the source branch's latest commit.
                var historyRequest = new CommitHistoryRequest((Api.Branches.IGitBranch)SourceBranch.Branch, project.ProjectDir, 1, Api.Revision.Head, Option.None, null);
                var history = versionControlManager.GetOperation<IGetCommitHistoryOperation>(project.ProjectDir).Execute(historyRequest);
                if (history.IsError(out VersionControlError historyError))
                {
                    return NewResult.Error(historyError);
                }
                // Single throws if the history request returned no commit or more than one.
                var createRequest = new CreateGitBranchRequest(NewBranchName, project.ProjectDir, history.OkValue.Single());
                var operation = versionControlManager.GetOperation<ICreateBranchOperation>(project.ProjectDir);
                return operation.Execute(createRequest);
            });

            if (operationResult.IsError(out VersionControlError error))
            {
                // Shows the backend message plus a line naming the branch, then returns None so
                // the caller does nothing further.
                dialogs.Error(error.ErrorMessage + Environment.NewLine + "The branch '" + NewBranchName + "' was not created successfully.");
                return Option.None;
            }

            return operationResult.OkValue;
        }
        /// <summary>
        /// With nothing selected, the main line is chosen. Otherwise it keeps the branch whose name
        /// matches the current selection. If that branch is gone, SourceBranch becomes null, and
        /// the form then asks for a new choice.
        /// </summary>
        private void UpdateSelection()
        {
            var branchLines = GetBranchLines();
            if (!branchLines.Any())
            {
                SourceBranch = null;
                return;
            }

            SourceBranch = branchLines
                .SingleOrDefault(b => SourceBranch == null
                                    ? branchLineManager.IsMainLine(b.Branch)
                                    : b.Branch.Name == SourceBranch.Branch.Name);
        }

        /// <summary>
        /// Uses the live branch list, so duplicates are checked against the latest refresh.
        /// </summary>
        public Validation ValidateBranchName()
            => BranchNameUtils.ValidateGitBranchName(NewBranchName, GetBranchLines());
    }
}
