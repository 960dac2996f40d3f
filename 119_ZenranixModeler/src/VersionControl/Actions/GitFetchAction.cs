/*
 * Fetches from the remote that the current branch tracks, then reports the remote branches the
 * repository knows. When HEAD has no upstream it stops early with NoRemoteTrackingBranchError,
 * because the remote name comes from that tracking information. The remote passes through the
 * resolver, and the disposable it returns is released after both the fetch and the branch listing.
 * Library and team server exceptions become error results, as in the other network actions.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.TeamServer;
using Zenranix.Common;
using LibGit2Sharp;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitFetchAction : IGitFetchAction
    {
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitFetchAction(
            IGitAuthenticationManager gitAuthenticationManager,
            IGitExceptionHandler gitExceptionHandler,
            IGitRemoteResolver gitRemoteResolver)
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitRemoteResolver = gitRemoteResolver;
        }

        public Result<GitFetchActionResult, VersionControlError> Execute(Repository repo)
        {
            // Checked before any network work, because RemoteName below is only meaningful for a
            // tracking branch.
            if (!repo.Head.IsTracking)
            {
                return NewResult.Error<VersionControlError>(
                    new NoRemoteTrackingBranchError("Failed to retrieve changes from the repository. " +
                                                    Properties.Resources.NoRemoteTrackingBranchError));
            }

            // Looked up outside the try so the catch can report its Url. The null-conditional in
            // the catch guards against a lookup that found no remote.
            var remote = repo.Network.Remotes[repo.Head.RemoteName];

            try
            {
                var options = new FetchOptions
                {
                    CredentialsProvider = gitAuthenticationManager.CreateCredentialsProvider(AccessToTeamServerType.Network)
                };

                using (var tempRemote = gitRemoteResolver.AddIfTemporaryRemote(repo, remote))
                {
                    Fetch(repo, tempRemote.Remote, options);
                    // Read inside the using block and after Fetch, so the list reflects the refs
                    // just fetched. Only remote-tracking branches are kept; local branches are
                    // filtered out.
                    return NewResult.Ok(new GitFetchActionResult(repo.Branches.Where(b => b.IsRemote).ToList()));
                }
            }
            catch (LibGit2SharpException ex)
            {
                return NewResult.Error(gitExceptionHandler.HandleException(ex,
                    "Failed to fetch from remote repository.",
                    remote?.Url));
            }
            catch (TeamServerRepositoryServiceException ex)
            {
                return NewResult.Error<VersionControlError>(new TeamServerUnavailableError(ex));
            }
        }

        /// <summary>
        /// Fetches with the remote's own refspecs plus one for the mx_metadata notes ref, so those
        /// notes are brought down too. The leading + lets that local ref be overwritten even when
        /// the update is not a fast-forward.
        /// </summary>
        private void Fetch(Repository repo, Remote remote, FetchOptions options = null)
        {
            var refSpecs = remote.FetchRefSpecs.Select(x => x.Specification)
                .Append("+refs/notes/mx_metadata:refs/notes/mx_metadata").ToList();
            repo.Network.Fetch(remote.Name, refSpecs, options);
        }
    }

    /// <summary>
    /// Carries the remote branches seen after a fetch back to the caller.
    /// </summary>
    internal class GitFetchActionResult
    {
        public GitFetchActionResult(System.Collections.Generic.List<Branch> remoteBranches)
        {
            RemoteBranches = remoteBranches;
        }

        public System.Collections.Generic.List<Branch> RemoteBranches { get; }
    }
}
