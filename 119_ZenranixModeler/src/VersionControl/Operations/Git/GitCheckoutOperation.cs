/*
 * Checks out a remote repository into a local directory in three ordered steps. It clones the
 * requested branch, opens the clone and fetches, then registers the head's remote as the team
 * server remote under the request's address. Clone and fetch failures come back as results, and
 * their details are wrapped into one common checkout error. The first failing step ends the
 * operation.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Operations.Git {

    [Service]
    internal class GitCheckoutOperation : ICheckoutOperation {

        public Result<Nothing, VersionControlError> Execute(CheckoutRequest request) {
            // The clone has to succeed before the directory can be opened as a repository below,
            // so a clone failure returns at once.
            if (gitCloneAction.Execute(request.RemoteRepository, request.BranchToCheckout, request.CheckoutDirectory).IsError(out var cloneError))
                return NewResult.Error(ErrorResult(cloneError.ErrorDetails));

            using (var repository = new Repository(request.CheckoutDirectory)) {
                // The using block disposes the repository on every path out, including this early
                // return on a fetch error.
                if (gitFetchAction.Execute(repository).IsError(out var fetchError))
                    return NewResult.Error(ErrorResult(fetchError.ErrorDetails));

                // This needs to be done *after* initializing the remote tracking branch,
                // otherwise the remote will be unnamed after re-opening instead of being set to "origin".
                gitRemoteResolver.InitializeTeamServerRemote(repository, repository.Network.Remotes[repository.Head.RemoteName],
                    request.RemoteRepository.RemoteUri.ToString());

                return NewResult.Ok();
            }
        }

        /// <summary>
        /// Clone and fetch errors share this message and keep only their details text, so the
        /// details are the only way to tell which step failed.
        /// </summary>
        private VersionControlError ErrorResult(string details) =>
            new VersionControlError("Failed to checkout remote repository.", details);

        public (Type, VersionControlSystem) Signature => (typeof(ICheckoutOperation), VersionControlSystem.Git);

        private readonly IGitCloneAction gitCloneAction;
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitCheckoutOperation(
            IGitCloneAction gitCloneAction,
            IGitFetchAction gitFetchAction,
            IGitRemoteResolver gitRemoteResolver) {
            this.gitCloneAction = gitCloneAction;
            this.gitFetchAction = gitFetchAction;
            this.gitRemoteResolver = gitRemoteResolver;
        }
    }
}
