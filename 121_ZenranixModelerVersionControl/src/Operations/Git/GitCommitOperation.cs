/*
 * Commits a project's changes to Git under the current user's signature and then updates the state
 * that depends on the new commit. Execute opens an analytics commit scope and closes it with a
 * failure at the first failing step, or with success once the commit lands. It then bumps the
 * stored commit counter, reloads the counters into the current-branch status, reapplies
 * line-ending settings and returns the new revision. Any failure returns early, so the later steps
 * run only after a successful commit.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common.Enums;
using Zenranix.Modeler.VersionControl.Extensions;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Services.CommitCounter;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    class GitCommitOperation(
        IGitCommitCounterService commitCounterService,
        IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
        IGitVersionControlSystem system,
        Status.ICurrentBranchStatusFeature currentBranchStatusFeature,
        IGitRepositoryService gitRepositoryService,
        IGitSignatureProvider gitSignatureProvider)
        : ICommitOperation
    {
        /// <summary>
        /// Pairs the commit operation interface with the injected Git system instance.
        /// </summary>
        public (Type, IVersionControlSystem) Signature { get; } = (typeof(ICommitOperation), system);

        public Result<Revision, VersionControlError> Execute(CommitRequest request, bool silent)
        {
            // Context is prepared before the scope opens; silent requests are tagged Silent and
            // the rest Manual.
            analyticScopeFactory.PrepareContext(system, request.ProjectDirectory, true);
            var commitScope = analyticScopeFactory.OpenCommitOperationScope(
                silent ? CommandMode.Silent : CommandMode.Manual);

            var gitSignatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(request.ProjectDirectory);
            if (!gitSignatureResult.IsOk(out var gitSignature))
            {
                commitScope.AcceptFailure("Couldn't obtain user Git signature");
                return NewResult.Error(gitSignatureResult.ErrorValue);
            }

            var result = gitRepositoryService.Commit(
                request.ProjectDirectory, gitSignature, request.CommitMessage, request.RevisionMetadata);

            // An empty commit is reported to analytics with its own message, apart from other
            // commit failures, but both cases return the original error.
            if (result.IsError(out var error))
            {
                commitScope.AcceptFailure(
                    error is NothingToCommitError 
                        ? Resources.CommitNoChangesToCommitMessage 
                        : Resources.CommitFailureError);
                return NewResult.Error(error);
            }
            // Success is recorded here, before the counter and line-ending steps, so an error from
            // GetCommitCounters below returns a failure while analytics already shows success.
            commitScope.AcceptSuccess();

            commitCounterService.Increase(request.ProjectDirectory);

            var commitCounterResult = gitRepositoryService.GetCommitCounters(request.ProjectDirectory);
            if (commitCounterResult.IsError(out var commitCounterError))
            {
                return commitCounterError.AsResultOf("update commit counters after commit");
            }
            // Only reached when the counters loaded; the local counter above has been increased
            // even if that load fails.
            currentBranchStatusFeature.UpdateWith(commitCounterResult.OkValue);

            gitRepositoryService.ConfigureLineEndingsSettings(request.ProjectDirectory);

            return NewResult.Ok(result.OkValue);
        }
    }
}
