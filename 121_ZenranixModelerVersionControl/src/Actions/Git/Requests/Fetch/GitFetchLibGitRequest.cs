/*
 * Fetches from a remote in-process through LibGit2Sharp, with credentials, certificate checking
 * and proxy settings taken from the authentication and network helpers. The analytics scope is
 * tagged automatic or manual and is marked successful once the fetch returns. LibGit2Sharp
 * failures and TeamServer repository service failures are recorded on the scope and converted by
 * the exception handler into VersionControlError values. Any other exception escapes to
 * GitActionRequest.Execute, which wraps it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using Zenranix.Modeler.VersionControl.TeamServer;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Fetch
{
    internal class GitFetchLibGitRequest : LibGitActionRequest<Nothing>
    {
        private readonly Repository repository;
        private readonly Remote remote;
        /// <summary>
        /// Passed straight to Network.Fetch.
        /// </summary>
        private readonly IEnumerable<string> refSpecs;
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitNetworkUtils gitNetworkUtils;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly bool isAutoFetch;

        public GitFetchLibGitRequest(Repository repository,
                                     Remote remote,
                                     IEnumerable<string> refSpecs,
                                     IGitAuthenticationManager gitAuthenticationManager,
                                     IGitNetworkUtils gitNetworkUtils,
                                     IGitExceptionHandler gitExceptionHandler,
                                     IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
                                     bool isAutoFetch)
        {
            this.repository = repository;
            this.remote = remote;
            this.refSpecs = refSpecs;
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitNetworkUtils = gitNetworkUtils;
            this.gitExceptionHandler = gitExceptionHandler;
            this.analyticScopeFactory = analyticScopeFactory;
            this.isAutoFetch = isAutoFetch;
        }

        /// <summary>
        /// The inherited CanExecute is unconditionally true, so this runs whenever Execute is
        /// called.
        /// </summary>
        protected override Result<Nothing, VersionControlError> ExecuteRequest()
        {
            var triggeredMode = isAutoFetch ? GitTriggeredMode.Automatic : GitTriggeredMode.Manual;
            var scope = analyticScopeFactory.OpenFetchActionScope(GitVersionControlClient.LibGit2, triggeredMode);

            try
            {
                var fetchOptions = new FetchOptions
                {
                    CredentialsProvider = gitAuthenticationManager.CreateCredentialsProvider(isAutoTriggeredMode: isAutoFetch),
                    CertificateCheck = gitNetworkUtils.CertificateCheckHandler,
                    Prune = true
                };

                // ProxyOptions is a property already on FetchOptions, so the proxy settings for
                // this remote URL are copied into it instead of assigning a new object.
                fetchOptions.ProxyOptions.CopyFrom(gitNetworkUtils.CreateProxyOptions(remote.Url));
                repository.Network.Fetch(remote.Name, refSpecs, fetchOptions);
                // Reached only if Fetch returned without throwing; the scope is then marked
                // successful before the Ok result is built.
                scope.AcceptSuccess();
            }
            catch (LibGit2Sharp.LibGit2SharpException exception)
            {
                scope.AcceptFailure(exception);
                // The remote URL is passed along with the fixed message, so the handler can
                // include it in the resulting error.
                return NewResult.Error(gitExceptionHandler.HandleException(exception, "Failed to fetch from remote repository.", remote?.Url));
            }
            catch (TeamServerRepositoryServiceException exception)
            {
                scope.AcceptFailure(exception);
                // TeamServer failures use a separate handler method that receives no URL.
                return NewResult.Error(gitExceptionHandler.HandleTeamServerException(exception, "Failed to fetch from remote repository."));
            }

            return NewResult.Ok();
        }
    }
}
