/*
 * Creates a Git branch on the remote from a chosen commit. Execute accepts only Git requests and
 * creates a local branch at the source revision. It pushes that branch to its upstream, then
 * deletes the local copy whatever the push outcome, and returns the tracking branch on success or
 * a wrapped push error.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    class GitCreateBranchOperation(
        IGitPushAction gitPushAction,
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService,
        IGitBranchFactory gitBranchFactory)
        : ICreateBranchOperation
    {
        const string INVALID_GIT_APP_ERROR = "This operation can only create branches for a Git project.";

        public Result<CreateBranchResult, VersionControlError> Execute(ICreateBranchRequest createBranchRequest)
        {
            // Non-Git requests throw instead of returning an error result.
            if (createBranchRequest is not CreateGitBranchRequest request)
            {
                throw new ArgumentException(INVALID_GIT_APP_ERROR);
            }

            var branchResult = gitRepositoryService.CreateBranch(
                request.ProjectDirectory, request.NewBranchName, request.SourceCommit.Revision.ToString());
            if (branchResult.IsError(out var errResult))
            {
                return NewResult.Error(errResult);
            }
            var workingGitBranch = branchResult.OkValue;
            // The refspec maps the local name to the upstream name; for example,
            // refs/heads/feature and refs/heads/feature give
            // refs/heads/feature:refs/heads/feature.
            var pushResult = gitPushAction.Execute(request.ProjectDirectory, new[] { $"{workingGitBranch.CanonicalName}:{workingGitBranch.UpstreamCanonicalName}" });
            // Runs before the push result is checked, so the local branch is removed on both
            // success and failure.
            gitRepositoryService.RemoveLocalBranch(request.ProjectDirectory, workingGitBranch);
            if (pushResult.IsOk)
            {
                return NewResult.Ok(new CreateBranchResult(workingGitBranch.TrackingBranch));
            }
            // Push failures are reported under the branch-creation message, keeping only the push
            // error details.
            return NewResult.Error(new VersionControlError(Resources.FailedToCreateGitBranchError, pushResult.ErrorValue.ErrorDetails));
        }

        public (Type, IVersionControlSystem) Signature { get; } = (typeof(ICreateBranchOperation), system);
    }
}
