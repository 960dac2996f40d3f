/*
 * Performs a full clone of a remote into a checkout directory with the Git command-line client,
 * checking out a named branch. It reports progress when a tracker is present and passes the raw
 * client result to an analytics scope before converting it. On success the caller gets an empty
 * Ok; on failure the client's error is cast to VersionControlError and returned.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using System;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Clone
{
    internal class GitCloneGitCliRequest : GitCliActionRequest<Nothing>
    {
        private readonly string remoteUrl;
        private readonly string checkoutDirectory;
        /// <summary>
        /// Only its Name is read, and it is passed to the client as the branch to check out after
        /// cloning.
        /// </summary>
        private readonly IGitBranch branchToCheckout;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        /// <summary>
        /// May be null; it is both written to directly and handed to the client, which receives
        /// null when none was given.
        /// </summary>
        private readonly IGitProgressTracker progressTracker;

        public GitCloneGitCliRequest(string remoteUrl,
                                     string checkoutDirectory,
                                     IGitBranch branchToCheckout,
                                     IGitCommandLineClientFactory cliFactory,
                                     IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
                                     IGitProgressTracker progressTracker = null)
            : base(cliFactory)
        {
            this.remoteUrl = remoteUrl;
            this.checkoutDirectory = checkoutDirectory;
            this.branchToCheckout = branchToCheckout;
            this.analyticScopeFactory = analyticScopeFactory;
            this.progressTracker = progressTracker;
        }

        /// <summary>
        /// Relies on CanExecute having created the client before this runs.
        /// </summary>
        protected override Result<Nothing, VersionControlError> ExecuteRequest()
        {
            var scope = analyticScopeFactory.OpenCloneActionScope(GitVersionControlClient.GitCLI,
                                                                  GitRepositoryCloneType.Full);

            progressTracker?.HandleProgress("Trying full cloning.");
            // An invalid remoteUrl throws from the Uri constructor before the scope is accepted;
            // GitActionRequest.Execute converts that exception into an error result.
            var result = client.Clone(new Uri(remoteUrl),
                                      checkoutDirectory,
                                      branchToCheckout.Name,
                                      progressTracker);
            // The scope sees the client result itself, success or failure, before it is reduced to
            // Nothing or converted.
            scope.Accept(result);

            if (result.IsOk)
            {
                return NewResult.Ok();
            }

            // The client's error type must be castable to VersionControlError; otherwise the cast
            // throws, and the base Execute wraps that exception instead.
            return NewResult.Error((VersionControlError)result.ErrorValue);
        }
    }
}
