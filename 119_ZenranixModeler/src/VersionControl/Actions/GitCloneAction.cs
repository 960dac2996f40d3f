/*
 * Clones a remote repository into a local directory with one branch checked out, and returns a
 * result instead of letting the usual failures escape. The remote address first goes through the
 * remote resolver, which may swap a temporary address. Credentials come from the authentication
 * manager for network access. Success gives an empty Ok result. LibGit2Sharp exceptions are
 * translated by the exception handler, and team server service exceptions become a
 * TeamServerUnavailableError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.TeamServer;
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitCloneAction : IGitCloneAction
    {
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitCloneAction(
            IGitAuthenticationManager gitAuthenticationManager,
            IGitExceptionHandler gitExceptionHandler,
            IGitRemoteResolver gitRemoteResolver)
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitRemoteResolver = gitRemoteResolver;
        }

        public Result<Nothing, VersionControlError> Execute(
            IRemoteRepository remoteRepository,
            IRevLine branchToCheckout,
            string checkoutDirectory)
        {
            try
            {
                // The resolved address is used only for the clone itself. Error messages in the
                // catch report the address as stored on remoteRepository.
                var remoteUri = gitRemoteResolver.ResolveIfTemporaryUri(remoteRepository.RemoteUri.ToString());

                // BranchName makes the clone check out this branch rather than the remote's
                // default branch.
                var options = new CloneOptions
                {
                    BranchName = branchToCheckout.FullName,
                    CredentialsProvider = gitAuthenticationManager.CreateCredentialsProvider(AccessToTeamServerType.Network)
                };

                Repository.Clone(remoteUri, checkoutDirectory, options);

                return NewResult.Ok();
            }
            catch (LibGit2SharpException ex)
            {
                return NewResult.Error(gitExceptionHandler.HandleException(ex,
                    "Failed to checkout remote repository.",
                    remoteRepository.RemoteUri.ToString()));
            }
            catch (TeamServerRepositoryServiceException ex)
            {
                return NewResult.Error<VersionControlError>(new TeamServerUnavailableError(ex));
            }
        }
    }
}
