/*
 * Fetches from the remote for a working directory, refreshing the current branch's status with
 * commit counters both before and after the fetch. Each step returns early with its error on
 * failure, so a later failure still leaves the pre-fetch counters applied. On success it returns
 * the refreshed tracking branches and whether an update is needed.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions.Git.Requests;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitFetchAction : GitFallbackAction<Nothing>, IGitFetchAction
    {
        private readonly ICurrentBranchStatusFeature currentBranchStatusFeature;
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly IGitSignatureProvider gitSignatureProvider;

        public GitFetchAction(ICurrentBranchStatusFeature currentBranchStatusFeature, IGitRepositoryService gitRepositoryService,
            IGitSignatureProvider gitSignatureProvider)
        {
            this.currentBranchStatusFeature = currentBranchStatusFeature;
            this.gitRepositoryService = gitRepositoryService;
            this.gitSignatureProvider = gitSignatureProvider;
        }

        /// <summary>
        /// isAutoFetch is only passed on to the repository service's Fetch.
        /// </summary>
        public Result<GitFetchActionResult, VersionControlError> Execute(string workingDirectory, bool isAutoFetch = false)
        {
            var commitCountersResult = gitRepositoryService.GetCommitCounters(workingDirectory);
            if (!commitCountersResult.IsOk(out var commitCounters))
            {
                return commitCountersResult.ErrorValue.AsResultOf("retrieve commit counters");
            }

            // Applied before the tracking check, so the status is refreshed even when the method
            // then fails for lack of a tracking branch.
            currentBranchStatusFeature.UpdateWith(commitCounters);

            var currentBranchTrackingResult = gitRepositoryService.IsCurrentBranchTracking(workingDirectory);
            // A failed tracking lookup and a branch confirmed as not tracking both give the same
            // NoRemoteTrackingBranchError. The lookup's own error is dropped.
            if (currentBranchTrackingResult.IsError || //
                currentBranchTrackingResult.IsOk(out var currentBranchIsTracking) && !currentBranchIsTracking)
            {
                return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError("Failed to retrieve changes from the repository. " + Resources.NoRemoteTrackingBranchError));
            }

            // Fetch needs the current user's signature, so a missing signature stops the fetch
            // before it starts.
            var signatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(workingDirectory);
            if (!signatureResult.IsOk(out var signature))
            {
                return NewResult.Error(signatureResult.ErrorValue);
            }

            var fetchResult = gitRepositoryService.Fetch(workingDirectory, signature, isAutoFetch);
            if (!fetchResult.IsOk)
            {
                return NewResult.Error(fetchResult.ErrorValue);
            }

            // The counters are read again because the fetch can change how far the local branch is
            // ahead of or behind its remote.
            var commitCountersAfterFetchResult = gitRepositoryService.GetCommitCounters(workingDirectory);
            if (!commitCountersAfterFetchResult.IsOk(out var commitCountersAfterFetch))
            {
                return commitCountersAfterFetchResult.ErrorValue.AsResultOf("retrieve commit counters");
            }

            currentBranchStatusFeature.UpdateWith(commitCountersAfterFetch);

            var refreshedTrackingBranchesResult = gitRepositoryService.GetTrackingBranches(workingDirectory);
            if (!refreshedTrackingBranchesResult.IsOk(out var remoteBranches))
            {
                return refreshedTrackingBranchesResult.ErrorValue.AsResultOf("retrieve remote branches");
            }

            var isUpdateNecessaryResult = gitRepositoryService.IsUpdateNecessary(workingDirectory);
            if (!isUpdateNecessaryResult.IsOk(out var isUpdateNecessary))
            {
                return isUpdateNecessaryResult.ErrorValue.AsResultOf("determine whether update is necessary");
            }

            return NewResult.Ok(new GitFetchActionResult(remoteBranches, isUpdateNecessary));
        }
    }
}
