/*
 * Creates a branch on the remote from an existing remote branch, without keeping it locally. After
 * checking for an upstream and a valid name length, it finds the source among the remote branches,
 * creates a local branch at that tip and pushes it under the same name. The local branch is then
 * deleted, whatever the push outcome, and the push outcome becomes the result.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    class GitCreateBranchOperation : ICreateBranchOperation
    {
        private readonly IGitPushAction gitPushAction;
        public GitCreateBranchOperation(IGitPushAction gitPushAction)
        {
            this.gitPushAction = gitPushAction;
        }

        public Result<CreateBranchResult, VersionControlError> Execute(ICreateBranchRequest createBranchRequest)
        {
            // Only the Git request type carries the fields used below; any other request type
            // throws instead of returning an error.
            if (!(createBranchRequest is CreateGitBranchRequest createGitBranchRequest))
            {
                throw new ArgumentException("This operation can only create branches for a Git project.");
            }

            using (var repo = new Repository(createGitBranchRequest.ProjectDirectory))
            {
                // The upstream's remote name is used both to match branches and to choose the push
                // target, so without tracking there is nothing to push to.
                if (!repo.Head.IsTracking)
                {
                    return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError(Resources.FailedToCreateGitBranchError + " " + Resources.NotConnectedToServerError));
                }

                if (GitUtils.IsBranchNameTooLong(createGitBranchRequest.ProjectDirectory, repo.Head.RemoteName, createGitBranchRequest.NewBranchName))
                {
                    return NewResult.Error<VersionControlError>(new VersionControlError(Resources.BranchNameTooLongError));
                }

                // Remote branch names are compared with HEAD's remote prefix removed: with remote
                // "origin", "origin/main" becomes "main". SingleOrDefault throws if two branches
                // match.
                var sourceBranch = repo.Branches.SingleOrDefault(b => b.IsRemote && b.FriendlyName.Replace(repo.Head.RemoteName + "/", "") == createGitBranchRequest.SourceBranch);

                if (sourceBranch == null)
                {
                    return NewResult.Error<VersionControlError>(new VersionControlError(string.Format(Resources.MissingBranchOnRemoteError, createGitBranchRequest.SourceBranch)));
                }

                // The local branch starts at the remote branch's tip, so the new branch needs no
                // local checkout.
                var branch = repo.CreateBranch(createGitBranchRequest.NewBranchName, sourceBranch.Tip);
                var pushResult = PushBranch(repo, branch);

                // Removal happens before the push result is examined, so a failed push also leaves
                // no local branch behind.
                repo.Branches.Remove(branch.CanonicalName, false);

                if (pushResult.IsOk)
                {
                    return NewResult.Ok(new CreateBranchResult(new GitRevLine(createGitBranchRequest.NewBranchName)));
                }

                return NewResult.Error<VersionControlError>(pushResult.ErrorValue);
            }
        }

        /// <summary>
        /// Sets the branch's upstream to its own name on HEAD's remote, then pushes it; push
        /// failures are wrapped with the create-branch message and the push details.
        /// </summary>
        private Result<Nothing, VersionControlError> PushBranch(Repository repo, Branch branch)
        {
            var remote = repo.Network.Remotes[repo.Head.RemoteName];
            repo.Branches.Update(branch, b => b.Remote = remote.Name, b => b.UpstreamBranch = branch.CanonicalName);
            // Because the upstream was set to the branch's own canonical name, a branch "feature"
            // gives "refs/heads/feature:refs/heads/feature".
            var refSpec = $"{branch.CanonicalName}:{branch.UpstreamBranchCanonicalName}";

            if (gitPushAction.Execute(repo, new [] { refSpec} ).IsError(out var error))
            {
                return NewResult.Error<VersionControlError>(new VersionControlError(Resources.FailedToCreateGitBranchError, error.ErrorDetails));
            }

            return NewResult.Ok();
        }

        public (Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(ICreateBranchOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}
