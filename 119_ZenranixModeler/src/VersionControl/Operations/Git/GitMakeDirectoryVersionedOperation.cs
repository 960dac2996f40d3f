/*
 * Turns a project folder into a new Git repository linked to a remote and, when the remote already
 * has content, brings that content in. Execute initializes the repository with the requested
 * branch as its first branch and adds a remote named "origin". It then sets the head branch to
 * track the branch of the same name on that remote. If the remote is not empty, SyncWithRemote
 * gets the user's signature, fetches, then merges the tracked branch through Merge, stopping at
 * the first step that fails and passing its error back. LibGit2Sharp exceptions are turned into
 * VersionControlError values by the exception handler.
 */
using System;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Properties;


namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    internal class GitMakeDirectoryVersionedOperation :
        IMakeProjectDirectoryVersionedOperation
    {
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitMergeAction gitMergeAction;
        private readonly IGitSignatureProvider gitSignatureProvider;
        
        public GitMakeDirectoryVersionedOperation(IGitExceptionHandler gitExceptionHandler, IGitFetchAction gitFetchAction, IGitMergeAction gitMergeAction, IGitSignatureProvider gitSignatureProvider)
        {
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitFetchAction = gitFetchAction;
            this.gitMergeAction = gitMergeAction;
            this.gitSignatureProvider = gitSignatureProvider;
        }

        public Result<Nothing, VersionControlError> Execute(MakeDirectoryVersionedRequest request)
        {
            try
            {
                // InitialHead gives the new repository's first branch the request's branch name
                // instead of the default, so the upstream set below names the same branch on both
                // sides.
                var initOptions = new InitOptions
                {
                    InitialHead = request.BranchLine.Name,
                };

                using (var repo = new Repository(Repository.Init(request.ProjectDirectory, initOptions)))
                {
                    var remoteUrl = request.RemoteRepository.RemoteUri.ToString();
                    var remote = repo.Network.Remotes.Add("origin", remoteUrl);

                    // Merge uses repo.Head.TrackedBranch, which depends on this remote and
                    // upstream setting; for branch "main" the head tracks refs/heads/main on
                    // origin.
                    repo.Branches.Update(repo.Head,
                        b => b.Remote = remote.Name,
                        b => b.UpstreamBranch = "refs/heads/" + request.BranchLine.Name
                    );

                    // With an empty remote there is nothing to fetch, so the fresh repository is
                    // returned as Ok at once.
                    if (!request.IsRemoteRepositoryEmpty)
                    {
                        return this.SyncWithRemote(repo, remoteUrl);
                    }
                }

                return NewResult.Ok();
            }
            catch (LibGit2SharpException e)
            {
                var error = gitExceptionHandler.HandleException(e, "Failed to make directory Git-versioned.");
                return NewResult.Error<VersionControlError>(error);
            }
        }

        private Result<Nothing, VersionControlError> SyncWithRemote(Repository repo, string remoteUrl)
        {
            // The signature is checked first, so a missing user identity stops the sync before any
            // fetch runs.
            var signatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(repo);
            if (signatureResult.IsError)
            {
                return signatureResult.Map();
            }

            var fetchResult = gitFetchAction.Execute(repo);
            if (fetchResult.IsError)
            {
                return fetchResult.Map();
            }

            var mergeResult = this.Merge(repo, signatureResult.OkValue, remoteUrl);
            if (mergeResult.IsError)
            {
                return mergeResult.Map();
            }
            
            return NewResult.Ok();
        }

        private Result<Nothing, VersionControlError> Merge(Repository repo, Signature signature, string remoteUrl)
        {

            MergeResult mergeResult;
            
            try
            {
                // FastForwardOnly moves the new local branch, which has no commits of its own, to
                // the fetched remote tip without creating a merge commit. Exceptions from this
                // call are reported with the conflict reason text and the remote URL.
                mergeResult = gitMergeAction.Merge(repo, repo.Head.TrackedBranch, signature, FastForwardStrategy.FastForwardOnly);
            }
            catch (LibGit2SharpException e)
            {
                var error = gitExceptionHandler.HandleException(e,
                    string.Format(Resources.RemoteDirNonEmptyMergingError, Resources.RemoteNonEmptyConflictReasonAddition),
                    Option.Some(remoteUrl));
                return NewResult.Error(error);
            }
            
            // A null result from the merge action is reported with the generic reason text instead
            // of the conflict text.
            if (mergeResult == null)
            {
                var error = new VersionControlError(
                    string.Format(Resources.RemoteDirNonEmptyMergingError,
                        Resources.RemoteNonEmptyGenericReasonAddition));
                return NewResult.Error(error);
            }
            
            if (mergeResult.Status == MergeStatus.Conflicts)
            {
                var error = new ConflictedError(
                    string.Format(Resources.RemoteDirNonEmptyMergingError,
                        Resources.RemoteNonEmptyConflictReasonAddition));
                // The cast to the base error type lets NewResult.Error produce the method's
                // declared result type.
                return NewResult.Error((VersionControlError) error);
            }
            
            return NewResult.Ok();
        }
        
        public (Type Interface, VersionControlSystem VersionControlSystem)
            Signature =>
            (typeof(IMakeProjectDirectoryVersionedOperation), VersionControlSystem.Git);
    }
}
