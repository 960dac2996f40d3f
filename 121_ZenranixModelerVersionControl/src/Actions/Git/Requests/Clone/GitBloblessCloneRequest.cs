/*
 * Attempts a partial, blob-filtered clone of a remote into a checkout directory through the Git
 * command-line client and records the outcome in an analytics scope. The client returns a flag
 * saying whether the server honoured the partial clone. When it did not, the client reports that a
 * full clone was done instead, and the two partial-clone config entries on origin are unset so the
 * repository is no longer configured as a promisor remote. A client error is returned as a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using System;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Clone
{
    internal class GitBloblessCloneRequest : GitCliActionRequest<Nothing>
    {
        private readonly string remoteUrl;
        private readonly string checkoutDirectory;
        private readonly string branchToCheckout;
        private readonly ILogger logger;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        /// <summary>
        /// Optional; every use goes through the null-conditional operator, so a request built
        /// without a tracker simply reports no progress.
        /// </summary>
        private readonly IGitProgressTracker progressTracker;

        public GitBloblessCloneRequest(string remoteUrl,
                                       string checkoutDirectory,
                                       string branchToCheckout,
                                       IGitCommandLineClientFactory cliFactory,
                                       IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
                                       ILogManager logManager,
                                       IGitProgressTracker progressTracker = null)
            : base(cliFactory)
        {
            this.remoteUrl = remoteUrl;
            this.checkoutDirectory = checkoutDirectory;
            this.branchToCheckout = branchToCheckout;
            this.analyticScopeFactory = analyticScopeFactory;
            this.progressTracker = progressTracker;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// The client field is already set here, because GitActionRequest.Execute checks
        /// CanExecute, which creates the client, before calling this method.
        /// </summary>
        protected override Result<Nothing, VersionControlError> ExecuteRequest()
        {
            var scope = analyticScopeFactory.OpenCloneActionScope(GitVersionControlClient.GitCLI,
                                                                  GitRepositoryCloneType.Blobless);

            progressTracker?.HandleProgress("Trying partial cloning.");
            // A malformed remoteUrl makes the Uri constructor throw; that exception escapes this
            // method and is turned into a VersionControlError by GitActionRequest.Execute.
            var result = client.ClonePartialBlobless(new Uri(remoteUrl),
                                                     checkoutDirectory,
                                                     branchToCheckout,
                                                     progressTracker);
            if (!result.IsOk)
            {
                return NewResult.Error((VersionControlError)result.ErrorValue);
            }

            // OkValue is true when the partial clone took effect. For example, a false value still
            // counts as success but takes the cleanup branch below.
            if (!result.OkValue)//Git Server didn't support partial clone, full one performed instead.
            {
                progressTracker?.HandleProgress("Server doesn't support partial cloning.");
                LoggerUtil.Warn(logger,
                                "Git Server didn't support partial clone, full one performed instead. Cleaning leftovers from configuration.");
                // The results of both unset calls are ignored, so a failure to remove either key
                // does not fail the clone.
                client.UnsetConfigOption(checkoutDirectory, "remote.origin.promisor");
                client.UnsetConfigOption(checkoutDirectory, "remote.origin.partialclonefilter");
            }

            // Records whether the clone actually ended up partial, so full-clone fallbacks can be
            // told apart in analytics.
            scope.AddAdditionalInfo(result.OkValue);
            scope.Accept(result);

            // The Ok value is discarded once recorded; callers only learn that the clone
            // succeeded, not whether it was partial.
            return NewResult.Ok();
        }
    }
}
