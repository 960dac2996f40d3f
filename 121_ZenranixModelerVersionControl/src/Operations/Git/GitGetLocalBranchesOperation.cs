/*
 * Gets branch information for a git project, but only when its current branch tracks a remote. It
 * first asks the repository service whether the current branch is tracking, then fetches. It
 * builds the result from the remote branches the fetch reports, cast to the local branch type. A
 * failed tracking check and a non-tracking branch both produce the same
 * NoRemoteTrackingBranchError.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitGetLocalBranchesOperation : IGetLocalBranchesOperation
    {
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetLocalBranchesOperation(IGitFetchAction gitFetchAction, IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.gitFetchAction = gitFetchAction;
        }

        public Result<GetBranchesResult<ILocalGitBranch>, VersionControlError> Execute(string projectDirectory)
        {
            // The first test fails when the query errors, and the second when it succeeds with
            // false; in either case no fetch is attempted.
            if (!this.gitRepositoryService.IsCurrentBranchTracking(projectDirectory).IsOk(out bool currentBranchIsTracking) || currentBranchIsTracking == false)
            {
                var error = new NoRemoteTrackingBranchError("Failed to retrieve repo information. " + Api.Properties.Resources.NoRemoteTrackingBranchError);
                return NewResult.Error<VersionControlError>(error);
            }

            // Passes false for the fetch action's second argument, the same position
            // GitFetchOperation uses for isAutoFetch.
            var result = this.gitFetchAction.Execute(projectDirectory, false);
            if (result.IsError(out var error2))
            {
                return NewResult.Error(error2);
            }

            var remoteBranches = result.OkValue.RemoteBranches;
            // With no remote branches, the flag is false and the list is empty.
            if (!remoteBranches.Any())
            {
                return NewResult.Ok(new GetBranchesResult<ILocalGitBranch>(false,
                    Array.Empty<ILocalGitBranch>()));
            }

            // This path is reached only when remoteBranches has at least one entry, so the flag is
            // true here.
            var hasStaleWorkingBranch = remoteBranches.Any();
            // Cast throws during enumeration if any remote branch does not implement
            // ILocalGitBranch; ToList forces that enumeration immediately.
            return NewResult.Ok(new GetBranchesResult<ILocalGitBranch>(hasStaleWorkingBranch,
                remoteBranches.Cast<ILocalGitBranch>().ToList()));
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IGetLocalBranchesOperation), this.system);
    }

}
