/*
 * Deletes a branch both locally and on the remote. It refuses to delete the branch HEAD tracks,
 * requires an upstream, removes the local branch and then pushes a refspec with an empty source to
 * delete the remote branch.
 */
using System;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitDeleteBranchOperation : IDeleteBranchOperation
    {
        private readonly IGitPushAction gitPushAction;

        public GitDeleteBranchOperation(IGitPushAction gitPushAction)
        {
            this.gitPushAction = gitPushAction;
        }

        public Result<Nothing, VersionControlError> Execute(DeleteBranchRequest deleteBranchRequest)
        {
            using (var repo = new Repository(deleteBranchRequest.ProjectDirectory))
            {
                // Deleting the current branch counts as a caller error and throws, unlike the
                // other failures, which are returned as results.
                if (IsCurrentBranch(repo, deleteBranchRequest.Branch))
                {
                    throw new ArgumentException(Properties.Resources.CannotDeleteCurrentBranchError);
                }

                if (!repo.Head.IsTracking)
                {
                    return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError(string.Format(Properties.Resources.FailedToDeleteBranchError, deleteBranchRequest.Branch.Name) + " " + Properties.Resources.NotConnectedToServerError));
                }

                // The local branch goes first; if the remote push then fails, the local deletion
                // has already happened.
                repo.Branches.Remove(deleteBranchRequest.Branch.Name);
                // An empty source before the colon makes the push delete the remote ref, for
                // example ":refs/heads/feature".
                var refSpec = ":refs/heads/" + deleteBranchRequest.Branch.Name;

                if (gitPushAction.Execute(repo, new[] { refSpec }).IsError(out var error))
                {
                    return NewResult.Error<VersionControlError>(new VersionControlError(Properties.Resources.FailedRemoteBranchDeletionError, error.ErrorDetails));
                }

                return NewResult.Ok();
            }
        }

        /// <summary>
        /// Compares the request's branch name with HEAD's tracked branch, with the remote prefix
        /// stripped; with no tracked branch the left side is null, so the result is false.
        /// </summary>
        private bool IsCurrentBranch(Repository repo, IRevLine branch)
        {
            return repo.Head.TrackedBranch?.FriendlyName.Replace(repo.Head.RemoteName + "/", "") == branch.Name;
        }

        public (Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(IDeleteBranchOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}
