/*
 * Drives the Git branch manager dialog for one project. Initialize locates the local checkout,
 * records its remote repository and opened branch, looks up the linked Sprintr project, and fills
 * the branch list through a progress-wrapped get-branches operation. The form then reads branch
 * lines and captions, checks selections with CanDeleteBranch and CanSwitchBranch, and calls
 * CreateBranch, DeleteBranch or SwitchBranch, which change the shared list in place. No checkout
 * happens here: a switch, or consent after creating a branch, stores the repository and branch in
 * BranchCheckout and invokes the close callback. Initialize and SetFormCloseAction must therefore
 * run first.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Branches;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.View.Branches.Git
{
    internal class GitBranchManagerPresenter : IGitBranchManagerPresenter
    {
        private readonly IProject project;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IBranchLineManager branchLineManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IDialogs dialogs;
        private readonly ILogger logger;
        private readonly IProgressDialog progressDialog;
        private readonly IBranchDeletionApprover branchDeletionApprover;
        /// <summary>
        /// The one list owned by this presenter. GetBranchLines hands out this same object, so
        /// later adds, removals and refills are visible to the form without another call.
        /// </summary>
        private readonly List<BranchLineInfo> branches;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOptionProvider optionProvider;
        /// <summary>
        /// Set only by Initialize from the local checkout. Until then RepositoryAddress returns
        /// null, and RetrieveBranchesStep dereferences it.
        /// </summary>
        private IRemoteRepository localRepository;
        /// <summary>
        /// The branch opened in the working copy. CanDeleteBranch and CanSwitchBranch reject
        /// selections that are Equal to it.
        /// </summary>
        private IRevLine currentBranch;
        private ISprintrProject sprintrProject;
        /// <summary>
        /// Copied from the get-branches result. Initialize turns a successful retrieval that
        /// reports false here into the app-uninitialized failure.
        /// </summary>
        private bool isRepositoryInitialized;
        /// <summary>
        /// Supplied by the form through SetFormCloseAction. CreateBranch and SwitchBranch invoke it
        /// without a null check, so it must be set before either runs.
        /// </summary>
        private Action closeForm;

        public GitBranchManagerPresenter(
            IProject project,
            ILocalCheckoutFactory localCheckoutFactory,
            IBranchLineManager branchLineManager,
            IVersionControlManager versionControlManager,
            ILogManager logManager,
            IDialogs dialogs,
            IProgressDialog progressDialog,
            IBranchDeletionApprover branchDeletionApprover,
            ISprintrConnector sprintrConnector,
            IMarketRestrictions marketRestrictions,
            IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider)
        {
            this.project = project;
            this.localCheckoutFactory = localCheckoutFactory;
            this.branchLineManager = branchLineManager;
            this.versionControlManager = versionControlManager;
            this.dialogs = dialogs;
            this.progressDialog = progressDialog;
            this.branchDeletionApprover = branchDeletionApprover;
            this.sprintrConnector = sprintrConnector;
            this.marketRestrictions = marketRestrictions;
            this.modelerSettingsManager = modelerSettingsManager;
            this.optionProvider = optionProvider;
            branches = new List<BranchLineInfo>();
            logger = logManager.GetCurrentClassLogger();
            BranchCheckout = Option.None;
        }

        /// <summary>
        /// Read by the caller after the form closes. Some holds the repository and branch to check
        /// out; it stays None unless a switch or a post-creation checkout was chosen.
        /// </summary>
        public Option<(IRemoteRepository repository, IRevLine branch)> BranchCheckout { get; private set; }

        public string RepositoryAddress => localRepository?.RemoteUri.ToString();

        public string SprintrProjectName => sprintrProject?.Name;

        public Result Initialize()
        {
            Option<(IRemoteRepository RemoteRepository, ILocalGitBranch OpenedRevLine)> localCheckout = localCheckoutFactory.TryCreate(project.FilePath);

            if (!localCheckout.HasValue)
            {
                return Result.Failure(Properties.Resources.GitBranchManagerNoRepositoryError);
            }

            localRepository = localCheckout.Value.RemoteRepository;
            currentBranch = localCheckout.Value.OpenedRevLine;
            sprintrProject = sprintrConnector.GetSprintrProject(project.FilePath);

            // A retrieval failure is returned as is. A successful retrieval still fails when the
            // app is reported uninitialized. Example: branches fetched with IsAppInitialized false
            // gives the uninitialized failure, even though the branch list is already filled.
            Result retrieveResult = RetrieveBranches();
            if (retrieveResult.Successful && !isRepositoryInitialized)
            {
                return Result.Failure(Properties.Resources.GitBranchManagerAppUninitializedError);
            }

            return retrieveResult;
        }

        public IReadOnlyList<BranchLineInfo> GetBranchLines() => branches;

        public string GetBranchLineCaption(IRevLine branch)
        {
            // The main line shows its short caption, and every other line shows its full name.
            if (branchLineManager.IsMainLine(branch))
            {
                return branch.ShortCaption;
            }

            return branch.Name;
        }

        public BranchLineInfo CreateBranch()
        {
            // An empty list opens no dialog and returns null, the same value a dialog without a
            // result gives.
            if (!branches.Any())
            {
                return null;
            }

            // A fresh presenter and form are built on each call, and the form's result is None
            // when no branch was made.
            CreateGitBranchPresenter createBranchPresenter = new CreateGitBranchPresenter(
                this,
                branchLineManager,
                versionControlManager,
                dialogs,
                project);
            CreateGitBranchForm createBranchForm = new CreateGitBranchForm(createBranchPresenter);
            Option<CreateBranchResult> createBranchResult = createBranchForm.ShowDialog();

            if (!createBranchResult.HasValue)
            {
                return null;
            }

            // The entry is added locally, with no re-retrieval. Its LastChanged is copied from the
            // source branch picked in the dialog.
            BranchLineInfo newlyCreatedBranch = new BranchLineInfo(createBranchResult.Value.Branch, createBranchPresenter.SourceBranch.LastChanged);
            branches.Add(newlyCreatedBranch);

            // Agreeing records the new branch for checkout and closes the form. The new entry is
            // returned either way.
            if (dialogs.AskQuestion(Properties.Resources.BranchManagerFormCreateBranchQuestion))
            {
                BranchCheckout = Option.Some<(IRemoteRepository, IRevLine)>((localRepository, createBranchResult.Value.Branch));
                closeForm();
            }

            return newlyCreatedBranch;
        }

        public void DeleteBranch(BranchLineInfo selectedBranchInfo)
        {
            IRevLine branch = selectedBranchInfo.Branch;

            // A false confirmation from the approver returns before any operation runs.
            bool canDeleteBranch = branchDeletionApprover.ConfirmBranchDeletion(branch);
            if (!canDeleteBranch)
            {
                return;
            }

            // Do delete
            Result<Nothing, VersionControlError> deleteBranchResult = progressDialog.Do(
                Properties.Resources.BranchManagerFormDeleteBranchProgressDescription,
                () => versionControlManager
                    .GetOperation<IDeleteBranchOperation>(project.ProjectDir)
                    .Execute(new DeleteBranchRequest(project.ProjectDir, (Api.Branches.IGitBranch)branch)));

            // The operation is fetched by project directory and runs inside the progress dialog.
            // The branch must be an Api Git branch for the cast in the lambda to succeed. On
            // failure the error message, the branch-specific line and the details are shown, and
            // the list entry is kept.
            if (deleteBranchResult.IsError(out VersionControlError error))
            {
                string message = string.Format(Properties.Resources.FailedBranchDeletionError, branch.Name);
                dialogs.Error(error.ErrorMessage + Environment.NewLine + message, error.ErrorDetails);
                return;
            }

            // Handle successful operation
            dialogs.Info(string.Format(Properties.Resources.SuccessfulBranchDeletionMsg, branch.Name));
            // Removal happens only after success, so a branch whose deletion failed stays in the
            // list.
            branches.Remove(selectedBranchInfo);
        }

        /// <summary>
        /// Every selected branch is checked against the checked-out branch; the approver sees the
        /// full selection.
        /// </summary>
        public Result CanDeleteBranch(IList<BranchLineInfo> selectedBranches)
        {
            // The empty check comes first, so the approver is consulted only for a non-empty
            // selection that excludes the checked-out branch.
            if (!selectedBranches.Any())
            {
                return Result.Failure(Properties.Resources.NoBranchesSelectedTooltipMessage);
            }

            if (selectedBranches.Any(selectedBranch => Equals(selectedBranch.Branch, currentBranch)))
            {
                return Result.Failure(Properties.Resources.BranchAlreadyCheckedOutTooltipMessage);
            }

            return branchDeletionApprover.CanDeleteBranch(selectedBranches);
        }

        public Result CanSwitchBranch(IList<BranchLineInfo> selectedBranches)
        {
            if (!selectedBranches.Any())
            {
                return Result.Failure(Properties.Resources.NoBranchesSelectedTooltipMessage);
            }

            // Switching needs exactly one branch, so Single below cannot throw. For example, two
            // selected lines give the single-branch failure before the current-branch check.
            if (selectedBranches.Count > 1)
            {
                return Result.Failure(Properties.Resources.SelectSingleBranchTooltipMessage);
            }

            if (Equals(selectedBranches.Single().Branch, currentBranch))
            {
                return Result.Failure(Properties.Resources.BranchAlreadyCheckedOutTooltipMessage);
            }

            return Result.Success();
        }

        public void SwitchBranch(BranchLineInfo selectedBranchInfo)
        {
            // No rules are checked here, because CanSwitchBranch holds them. The checkout itself
            // is left to the reader of BranchCheckout once the form closes.
            BranchCheckout = Option.Some((localRepository, selectedBranchInfo.Branch));
            closeForm();
        }

        public Result RetrieveBranches()
        {
            // Errors are logged at debug level with the repository and returned with their details
            // rather than their message. The branch list is left as it was.
            if (ProgressUtil.Do("Retrieving development lines...", RetrieveBranchesStep).IsError(out VersionControlError error))
            {
                LoggerUtil.Debug(logger, $"Failed to retrieve branches for repository {localRepository}.{Environment.NewLine}{error.ErrorDetails}");
                return Result.Failure(error.ErrorDetails);
            }
            else
            {
                return Result.Success();
            }
        }

        private Result<Nothing, VersionControlError> RetrieveBranchesStep()
        {
            // The operation is chosen by the repository's version control system, whereas deletion
            // goes by project directory. localRepository must already be set by Initialize.
            IGetBranchesOperation getBranchesOperation = versionControlManager.GetOperation<IGetBranchesOperation>(localRepository.VersionControlSystem);
            GetBranchesRequest request = new GetBranchesRequest(localRepository, project.ProjectDir);
            // The request is passed by reference and is not read again after the call.
            Result<GetBranchesResult, VersionControlError> result = getBranchesOperation.Execute(ref request);

            if (result.IsError)
            {
                // Map carries the error over to the Nothing-typed result. Returning before
                // ClearBranches keeps the previous list on failure.
                return result.Map();
            }

            // The list is refilled only after a successful fetch, one entry per returned line with
            // its last-changed time.
            ClearBranches();
            IReadOnlyList<(IRevLine Revistion, DateTime LastChanged)> branchRevisions = result.OkValue.Branches;
            branches.AddRange(
                branchRevisions
                    .Select(info => new BranchLineInfo(info.Item1, info.LastChanged)));
            isRepositoryInitialized = result.OkValue.IsAppInitialized;

            return NewResult.Ok();
        }

        private void ClearBranches()
        {
            // The list is emptied in place, because the field is readonly and the form holds the
            // same reference from GetBranchLines.
            branches.Clear();
            isRepositoryInitialized = true;
        }

        public void SetFormCloseAction(Action action)
        {
            closeForm = action;
        }

        public IReadOnlyList<VersionControlType> GetAvailableHostingLocations(out VersionControlType currentProjectLocation)
        {
            // A linked Sprintr project reports TeamServer and no link reports PrivateServer, so
            // None is never returned here.
            currentProjectLocation = sprintrProject == null
                ? VersionControlType.PrivateServer
                : VersionControlType.TeamServer;

            List<VersionControlType> list = new List<VersionControlType>();
            // The result may be empty or may lack the current location. For example, with Team
            // Server Git disabled and private Git off, nothing is offered. When both are present,
            // TeamServer comes first.
            if (!marketRestrictions.TeamServerGitDisabled)
            {
                list.Add(VersionControlType.TeamServer);
            }

            if (modelerSettingsManager.Settings.EnableGitPrivateVersionControl)
            {
                list.Add(VersionControlType.PrivateServer);
            }

            return list;
        }
    }
}
