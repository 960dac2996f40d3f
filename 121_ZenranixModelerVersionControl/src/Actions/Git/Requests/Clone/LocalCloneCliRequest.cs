/*
 * Base for clone requests that copy an existing local repository into a checkout directory and
 * then bring the copy into the wanted state. A subclass supplies the analytics scope and the
 * actual copy step to ExecuteRequest. That method runs the copy, the branch switch (fetch,
 * checkout, deletion of other branches) and clean-plus-pull in that order, stopping at the first
 * error. Every step is timed against one shared stopwatch and logged. If any step fails, the
 * partly built checkout directory is deleted, and the error is reported to the scope and returned.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using IFileSystem = Zenranix.Modeler.Utility.IFileSystem;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Clone
{
    internal abstract class LocalCloneCliRequest : GitCliActionRequest<Nothing>
    {
        private readonly string localRepositoryPath;
        private readonly string checkoutDirectory;
        /// <summary>
        /// Protected so a subclass can open its own kind of scope when it builds the getScope
        /// delegate.
        /// </summary>
        protected readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly IGitCheckDirectoryAction gitCheckDirectoryAction;
        private readonly IGitCleanAction cleanAction;
        private readonly IGitSilentPullAction silentPullAction;
        private readonly string remoteUrl;
        private readonly IFileSystem fileSystem;
        private readonly IGitBranch branchToCheckout;
        private readonly IGitCheckoutAction checkoutAction;
        private readonly ILogManager logManager;
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly IGitProgressTracker progressTracker;
        /// <summary>
        /// The logger is fetched from logManager on every access, not cached.
        /// </summary>
        private ILogger Logger { get { return logManager.GetCurrentClassLogger(); } }

        protected LocalCloneCliRequest(string repositoryPath,
            string checkoutDirectory,
            IGitCommandLineClientFactory cliFactory,
            IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
            IGitCheckDirectoryAction gitCheckDirectoryAction,
            IGitCleanAction cleanAction,
            IGitSilentPullAction silentPullAction,
            string remoteUrl,
            IFileSystem fileSystem,
            IGitBranch branchToCheckout,
            IGitCheckoutAction checkoutAction,
            ILogManager logManager,
            IGitFetchAction gitFetchAction,
            IGitRepositoryService gitRepositoryService,
            IGitProgressTracker progressTracker) : base(cliFactory)
        {
            localRepositoryPath = repositoryPath;
            this.checkoutDirectory = checkoutDirectory;
            this.analyticScopeFactory = analyticScopeFactory;
            this.gitCheckDirectoryAction = gitCheckDirectoryAction;
            this.cleanAction = cleanAction;
            this.silentPullAction = silentPullAction;
            this.remoteUrl = remoteUrl;
            this.fileSystem = fileSystem;
            this.branchToCheckout = branchToCheckout;
            this.checkoutAction = checkoutAction;
            this.logManager = logManager;
            this.gitFetchAction = gitFetchAction;
            this.gitRepositoryService = gitRepositoryService;
            this.progressTracker = progressTracker;
        }

        /// <summary>
        /// The request applies only when the base allows it, the local source path exists, and the
        /// directory check on that path returns Ok.
        /// </summary>
        public override bool CanExecute => base.CanExecute && GitUtils.IsExists(localRepositoryPath) && gitCheckDirectoryAction.Execute(localRepositoryPath).IsOk;

        /// <summary>
        /// getScope is called once at the start. doClone receives the local source path first and
        /// the checkout directory second.
        /// </summary>
        protected Result<Nothing, VersionControlError> ExecuteRequest(Func<IVersionControlAnalyticsScope> getScope, Func<string, string, Result<Nothing, VersionControlError>> doClone)
        {
            IVersionControlAnalyticsScope scope = getScope();

            // One stopwatch is started here and passed to every timed step, including the failure
            // cleanup; it is never reset in this method.
            Stopwatch stopWatch = new Stopwatch();

            stopWatch.Start();

            progressTracker?.HandleProgress("Trying local cloning.");

            Result<Nothing, VersionControlError> result = LoggerHelper.LogResult(
                LoggerHelper.ExecuteWithTimingLogging(() =>
                {
                    return doClone(localRepositoryPath, checkoutDirectory);
                }, stopWatch, Logger, $"Local cloning from '{localRepositoryPath}' to '{checkoutDirectory}' ..."), Logger, "Local cloning");

            // Each later step runs only while result is still Ok. The first error skips the
            // remaining steps and falls through to the failure path.
            if (result.IsOk)
            {
                progressTracker?.HandleProgress("Switching branch");

                result = LoggerHelper.LogResult(
                    LoggerHelper.ExecuteWithTimingLogging(() => SwitchBranch(), stopWatch, Logger,
                        $"Switching branch to '{branchToCheckout.Name}' ..."), Logger, "Switching branch");
            }


            if (result.IsOk)
            {
                progressTracker?.HandleProgress("Cleaning and updating repository");

                result = LoggerHelper.LogResult(
                    LoggerHelper.ExecuteWithTimingLogging(() => CleanAndUpdateRepo(),
                        stopWatch, Logger, "Cleaning and updating repository ..."), Logger, "Cleaning and updating repository");
            }

            if (result.IsOk)
            {
                scope.AcceptSuccess();
                return NewResult.Ok();
            }

            // Reached only when some step failed. The checkout directory is removed so a
            // half-built clone does not remain, and the returned error is still the one from the
            // failed step.
            LoggerHelper.ExecuteWithTimingLogging(() => DeleteCheckoutDirectory(), stopWatch, Logger,
                "Deleting checkout directory because of some error ...");

            // On success the method has already returned above, so the scope gets exactly one
            // outcome.
            scope.AcceptError(result.ErrorValue);
            return result;
        }

        /// <summary>
        /// The clean runs first, then the silent pull, both against the same remote URI. The pull
        /// runs only if the clean returned Ok.
        /// </summary>
        private Result<Nothing, VersionControlError> CleanAndUpdateRepo()
        {
            try
            {
                // new Uri throws on a malformed remoteUrl. That exception, like any thrown by the
                // two actions, is caught below and wrapped in a VersionControlError.
                Uri remoteUri = new Uri(remoteUrl);
                Result<Nothing, VersionControlError> cleanResult = cleanAction.Execute(remoteUri, checkoutDirectory);

                if (cleanResult.IsOk)
                {
                    cleanResult = silentPullAction.Execute(remoteUri,
                        checkoutDirectory);
                }
                return cleanResult;
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// The fetch runs before the checkout so that the checkout works against refreshed refs.
        /// The checkout must report a branch before the other branches are deleted relative to it.
        /// </summary>
        private Result<Nothing, VersionControlError> SwitchBranch()
        {
            Result<GitFetchActionResult, VersionControlError> fetchResult =
                gitFetchAction.Execute(checkoutDirectory);
            if (fetchResult.IsError)
            {
                return NewResult.Error(fetchResult.ErrorValue);
            }

            Result<GitCheckoutResult, VersionControlError> checkoutResult =
                checkoutAction.Execute(checkoutDirectory, branchToCheckout);
            if (checkoutResult.IsError)
            {
                return NewResult.Error(checkoutResult.ErrorValue);
            }

            IWorkingGitBranch checkedOutBranch = checkoutResult.OkValue.Branch;
            // A successful checkout that names no branch is still treated as an error, because
            // there is no branch to keep when deleting the others.
            if (checkedOutBranch == null)
            {
                return NewResult.Error(new VersionControlError(
                    "Unable to determine checked out branch. The repository might be in detached HEAD state"));
            }

            try
            {
                // Exceptions thrown while deleting the extra branches are wrapped into a
                // VersionControlError rather than propagated.
                return gitRepositoryService.DeleteExtraBranches(checkoutDirectory, checkedOutBranch);
            }
            catch (Exception e)
            {
                return NewResult.Error(new VersionControlError(e));
            }
        }

        /// <summary>
        /// Does nothing if the directory is absent, for example when the copy step failed before
        /// creating it. Otherwise the deletion runs inside WithAllowedPath for checkoutDirectory.
        /// </summary>
        private void DeleteCheckoutDirectory()
        {
            if (fileSystem.DirectoryExists(checkoutDirectory))
            {
                fileSystem.WithAllowedPath(checkoutDirectory, () =>
                {
                    fileSystem.DeleteDirectory(checkoutDirectory);
                });
            }
        }
    }
}
