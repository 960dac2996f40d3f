/*
 * Shared state and flow for form parts that open an App from a remote repository. Each subclass
 * says which repository is meant, through GetRepository, and how to name the local copy. This base
 * fetches that repository's branches, tracks the chosen branch and keeps the disk location part in
 * step with it. Connect runs branch retrieval and shows an error dialog on failure. ClearBranches
 * resets the branch state whenever the repository input changes.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal abstract partial class RemoteAppFormPartBase
    {
        private readonly IDialogs dialogs;
        private readonly IBranchLineManager branchLineManager;
        private readonly IVersionControlManager versionControlManager;
        protected readonly IDiskLocationFormPart diskLocationFormPart;
        /// <summary>
        /// Assigned in each subclass constructor rather than here.
        /// </summary>
        protected ILogger logger;

        protected bool isAppInitialized;
        protected readonly List<IRevLine> branches;
        protected IRevLine selectedBranch;

        /// <summary>
        /// Read-only view of the fetched branches for callers outside the class hierarchy.
        /// </summary>
        internal IReadOnlyList<IRevLine> Branches => branches;

        /// <summary>
        /// Set from outside; when true, the branch combo box is read-only.
        /// </summary>
        internal bool LockBranchChoice { get; set; }

        protected abstract IRemoteRepository GetRepository();
        protected abstract string GetSuggestedProjectName();

        protected RemoteAppFormPartBase(IDialogs dialogs, IBranchLineManager branchLineManager, IVersionControlManager versionControlManager, IDiskLocationFormPart diskLocationFormPart)
        {
            this.dialogs = dialogs;
            this.branchLineManager = branchLineManager;
            this.versionControlManager = versionControlManager;
            this.diskLocationFormPart = diskLocationFormPart;
            branches = new List<IRevLine>();
            isAppInitialized = true;
        }

        /// <summary>
        /// On success the fetched branches are simply kept for the controls to show. Only a failure
        /// reaches the user, as an error dialog carrying the failure message.
        /// </summary>
        protected internal void Connect()
        {
            var result = RetrieveBranches();

            if (!result.Failed)
            {
                return;
            }

            dialogs.Error(
                "Failed to connect to the specified repository.",
                result.ErrorMessage);
        }

        private Result RetrieveBranches()
        {
            // Clearing first means a failed or refused attempt leaves no branch list from an
            // earlier repository.
            ClearBranches();

            var remoteRepo = GetRepository();

            if (remoteRepo == null)
            {
                return Result.Failure("The specified repository URL was empty or in an incorrect format.");
            }

            // The fetch runs under a progress indicator. A VersionControlError result is logged at
            // debug level, and its details become the failure message.
            if (ResultOkErrorUtil.IsError(ProgressUtil.Do("Retrieving development lines...", () => RetrieveBranchesStep(remoteRepo)), out VersionControlError error))
            {
                LoggerUtil.Debug(logger, $"Failed to retrieve branches for repository {remoteRepo}.{Environment.NewLine}{error.ErrorDetails}");

                return Result.Failure(error.ErrorDetails);
            }

            return Result.Success();
        }

        protected void ClearBranches()
        {
            branches.Clear();
            selectedBranch = null;
            // Clearing also resets the initialized flag to true, so the 'not initialized' message
            // and its validation error go away along with the branches.
            isAppInitialized = true;

            // The disk location part drops its branch too, so it never points at a branch that is
            // no longer listed.
            diskLocationFormPart.ClearSelectedBranch();
        }

        protected internal void SetBranch(IRevLine _branch)
        {
            selectedBranch = _branch;

            // Passes the current repository and a name suggestion built by the subclass. Both
            // subclasses build that name from the selected branch's Name.
            diskLocationFormPart.SetSelectedBranch(GetRepository(), selectedBranch, GetSuggestedProjectName());
        }

        /// <summary>
        /// The pre-commit check belongs to the disk location part and is given the current
        /// repository and branch.
        /// </summary>
        public bool BeforeCommit()
        {
            return diskLocationFormPart.BeforeCommit(GetRepository(), selectedBranch);
        }
    }
}
