/*
 * Pushes the current branch to the remote it tracks, and refuses with NoRemoteTrackingBranchError
 * when there is no upstream. Credentials come from the authentication manager. The remote passes
 * through the resolver, whose disposable is released after the push. Callers may supply refspecs;
 * otherwise the branch and the mx_metadata notes ref are pushed. Library failures go through the
 * exception handler, and team server service exceptions become TeamServerUnavailableError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.TeamServer;
using LibGit2Sharp;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitPushAction : IGitPushAction
    {
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitPushAction(
            IGitAuthenticationManager gitAuthenticationManager,
            IGitExceptionHandler gitExceptionHandler,
            IGitRemoteResolver gitRemoteResolver)
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitRemoteResolver = gitRemoteResolver;
        }

        public Result<Nothing, VersionControlError> Execute(Repository repo, Option<IEnumerable<string>> refSpec)
        {
            if (!repo.Head.IsTracking)
            {
                return NewResult.Error<VersionControlError>(
                    new NoRemoteTrackingBranchError("Failed to push to the repository. " +
                                                    Properties.Resources.NoRemoteTrackingBranchError));
            }

            // Looked up before the try so the catch can report the remote's PushUrl.
            var remote = repo.Network.Remotes[repo.Head.RemoteName];

            try
            {
                var options = new PushOptions
                {
                    CredentialsProvider =
                        gitAuthenticationManager.CreateCredentialsProvider(AccessToTeamServerType.Network)
                };

                using (var tempRemote = gitRemoteResolver.AddIfTemporaryRemote(repo, remote))
                {
                    Push(repo, refSpec, tempRemote.Remote, options);

                    return NewResult.Ok();
                }
            }
            catch (LibGit2SharpException e)
            {
                return NewResult.Error(gitExceptionHandler.HandleException(e,
                    $"Basic auth with username and password failed.",
                    remote?.PushUrl));
            }
            catch (TeamServerRepositoryServiceException ex)
            {
                return NewResult.Error<VersionControlError>(new TeamServerUnavailableError(ex));
            }
        }

        private void Push(Repository repo, Option<IEnumerable<string>> refSpec, Remote remote, PushOptions options)
        {
            // When the option yields null, the defaults are used. For example, local
            // refs/heads/feature tracking origin/feature pushes
            // refs/heads/feature:refs/heads/feature, the upstream's name on the remote, plus the
            // notes ref.
            var refSpecs = refSpec.ValueOrDefault() ?? new[]{$"{repo.Head.CanonicalName}:{repo.Head.UpstreamBranchCanonicalName}",
                "refs/notes/mx_metadata:refs/notes/mx_metadata"};
            repo.Network.Push(remote, refSpecs, options);
        }
    }
}
