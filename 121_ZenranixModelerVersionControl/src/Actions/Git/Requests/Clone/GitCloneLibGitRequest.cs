/*
 * Clones a remote repository through LibGit2Sharp without checking out a working tree, and wraps
 * the attempt in an analytics scope that records success or failure. Credentials, certificate
 * checking and proxy settings come from the injected authentication and network helpers before the
 * clone call. LibGit2Sharp and team-server failures come back as VersionControlError results
 * instead of exceptions. Exceptions of any other type are not caught here.
 */
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.TeamServer;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Clone
{
    internal class GitCloneLibGitRequest : LibGitActionRequest<Nothing>
    {
        private readonly string remoteUrl;
        private readonly IGitBranch branchToCheckout;
        private readonly string checkoutDirectory;
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitNetworkUtils gitNetworkUtils;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly IGitProgressTracker progressTracker;

        public GitCloneLibGitRequest(string remoteUrl,
            string checkoutDirectory,
            IGitBranch branchToCheckout,
            IGitAuthenticationManager gitAuthenticationManager,
            IGitNetworkUtils gitNetworkUtils,
            IGitExceptionHandler gitExceptionHandler,
            IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
            IGitProgressTracker progressTracker = null)
        {
            this.remoteUrl = remoteUrl;
            this.branchToCheckout = branchToCheckout;
            this.checkoutDirectory = checkoutDirectory;
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitNetworkUtils = gitNetworkUtils;
            this.gitExceptionHandler = gitExceptionHandler;
            this.analyticScopeFactory = analyticScopeFactory;
            this.progressTracker = progressTracker;
        }

        protected override Result<Nothing, VersionControlError> ExecuteRequest()
        {
            // The scope is opened before any work so that each outcome path below can report to
            // it. It is tagged as a full clone made by the LibGit2 client.
            GitCloneActionAnalyticsScope scope = analyticScopeFactory.OpenCloneActionScope(GitVersionControlClient.LibGit2, GitRepositoryCloneType.Full);
            try
            {
                // BranchName picks the branch the clone's HEAD points at. Checkout = false means
                // this call does not write working files into checkoutDirectory.
                CloneOptions cloneOptions = new CloneOptions
                {
                    BranchName = branchToCheckout.Name,
                    Checkout = false
                };
                // A fresh credentials provider is created for each request. It uses the
                // authentication manager's default throttle attempts and non-automatic mode.
                cloneOptions.FetchOptions.CredentialsProvider = gitAuthenticationManager.CreateCredentialsProvider();
                cloneOptions.FetchOptions.CertificateCheck = gitNetworkUtils.CertificateCheckHandler;
                // The proxy is chosen from the remote URL, so different remotes can get different
                // proxy settings.
                cloneOptions.FetchOptions.ProxyOptions.CopyFrom(gitNetworkUtils.CreateProxyOptions(remoteUrl));

                // Progress reporting is optional. When no tracker was supplied, the message is
                // skipped.
                progressTracker?.HandleProgress("Trying libgit2 cloning.");

                // Runs synchronously, so success is only recorded after the clone has finished.
                Repository.Clone(remoteUrl, checkoutDirectory, cloneOptions);

                scope.AcceptSuccess();
                return NewResult.Ok();
            }
            catch (LibGit2SharpException libException)
            {
                scope.AcceptFailure(libException);
                // The library exception is handed to the exception handler together with a message
                // and the remote URL, and the handler builds the VersionControlError.
                return NewResult.Error(gitExceptionHandler.HandleException(libException, "Failed to checkout remote repository.", remoteUrl));
            }
            catch (TeamServerRepositoryServiceException e)
            {
                scope.AcceptFailure(e);
                // Team server failures skip the exception handler and always map to
                // TeamServerUnavailableError.
                return NewResult.Error<VersionControlError>(new TeamServerUnavailableError(e));
            }
        }
    }
}
