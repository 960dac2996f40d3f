/*
 * Puts a branch from a remote Git repository into a local directory. It clones first, then runs a
 * fixed chain: fetch, line-ending setup, optional Sprintr project configuration, checkout, reading
 * back the current branch, and rewriting the remote URI. The first failing step stops the chain,
 * is reported to the analytics scope, and is rewrapped under the generic failed-checkout message.
 * An analytics context is prepared and a download-branch scope opened before cloning. Each path
 * through Execute reports exactly one outcome to that scope.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using ICheckoutOperation = Zenranix.Modeler.Core.VersionControl.Operations.ICheckoutOperation;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitCheckoutOperation : ICheckoutOperation, IVersionControlOperation
    {
        private readonly IGitCloneAction gitCloneAction;
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitCheckoutAction gitCheckoutAction;
        private readonly ISprintrProjectManager sprintrProjectManager;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitCheckoutOperation(IGitCloneAction gitCloneAction, IGitFetchAction gitFetchAction, IGitCheckoutAction gitCheckoutAction,
            ISprintrProjectManager sprintrProjectManager, IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
            IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService, IGitRemoteResolver gitRemoteResolver)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.gitRemoteResolver = gitRemoteResolver;
            this.gitCloneAction = gitCloneAction;
            this.gitFetchAction = gitFetchAction;
            this.gitCheckoutAction = gitCheckoutAction;
            this.sprintrProjectManager = sprintrProjectManager;
            this.analyticScopeFactory = analyticScopeFactory;
        }

        public (Type, IVersionControlSystem) Signature => (typeof(ICheckoutOperation), system);
        public Result<Nothing, VersionControlError> Execute(CheckoutRequest request)
        {
            // The analytics context is set from the system, checkout directory and branch before
            // any scope is opened.
            analyticScopeFactory.PrepareContext(system, request.CheckoutDirectory, request.BranchToCheckout);

            // The project ID is null when no Sprintr project matches the remote URI, and the scope
            // is opened with that possibly null ID.
            var sprintrProjectId = sprintrProjectManager.GetSprintrProject(request.RemoteRepository.RemoteUri)?.ProjectID;
            var analyticScope = analyticScopeFactory.OpenDownloadBranchOperationScope(sprintrProjectId);

            var cloneResult = gitCloneAction.Execute(request.RemoteRepository, request.BranchToCheckout, request.CheckoutDirectory, request.ProgressTracker);

            // Only a successful clone goes on to the remaining steps; a clone error is sent to the
            // scope and returned wrapped.
            if (!cloneResult.IsError(out var cloneError))
            {
                return FetchAndUpdateConfig(request, analyticScope);
            }

            analyticScope.AcceptError(cloneError);

            return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(ErrorResult(cloneError));
        }

        /// <summary>
        /// Runs the post-clone steps in order and returns on the first failure after passing it to
        /// the analytics scope. AcceptSuccess is reached only when every checked step succeeded.
        /// </summary>
        private Result<Nothing, VersionControlError> FetchAndUpdateConfig(CheckoutRequest request, IVersionControlAnalyticsScope analyticScope)
        {
            if (gitFetchAction.Execute(request.CheckoutDirectory, false).IsError(out var fetchError))
            {
                analyticScope.AcceptError(fetchError);
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(ErrorResult(fetchError));
            }

            // Line-ending settings are configured before the branch checkout below, so they are in
            // effect when git writes the branch's files.
            if (gitRepositoryService.ConfigureLineEndingsSettings(request.CheckoutDirectory).IsError(out VersionControlError lineEndingsError))
            {
                analyticScope.AcceptError(lineEndingsError);
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(ErrorResult(lineEndingsError));
            }

            // The Sprintr project is looked up again by remote URI; when none is found the config
            // key and temporary remote setup are skipped. The results of these two calls are not
            // inspected, so they never stop the chain.
            var sprintrProject = sprintrProjectManager.GetSprintrProject(request.RemoteRepository.RemoteUri);
            if (sprintrProject != null)
            {
                gitRepositoryService.SetConfigValue(request.CheckoutDirectory, "zenranix.sprintr-project-id", sprintrProject.ProjectID);
                gitRemoteResolver.UpdateTemporaryRemoteGitConfigurationForSprintrProject(request.CheckoutDirectory, sprintrProject);
            }

            if (gitCheckoutAction.Execute(request.CheckoutDirectory, request.BranchToCheckout).IsError(out var checkoutError))
            {
                analyticScope.AcceptError(checkoutError);
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(ErrorResult(checkoutError));
            }

            // The rewrite below uses the branch name read back from the repository after checkout,
            // not the requested branch.
            var branchResult = gitRepositoryService.GetCurrentBranch(request.CheckoutDirectory);
            if (branchResult.IsError(out var branchError))
            {
                analyticScope.AcceptError(branchError);
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(ErrorResult(branchError));
            }

            // The remote URI rewrite runs last, after the branch is checked out and known.
            if (gitRepositoryService.RewriteRemoteUri(request.CheckoutDirectory, branchResult.OkValue.Name, request.RemoteRepository.RemoteUri).IsError(out var rewriteRemoteError))
            {
                analyticScope.AcceptError(rewriteRemoteError);
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(ErrorResult(rewriteRemoteError));
            }

            analyticScope.AcceptSuccess();
            return Zenranix.Modeler.Utility.NewResult.Ok();
        }

        /// <summary>
        /// Every error this class returns passes through here. The message becomes the
        /// FailedCheckoutError resource, and the details become the original message and details
        /// joined by a space; for example, message "timeout" with details "host" gives details
        /// "timeout host".
        /// </summary>
        private static VersionControlError ErrorResult(VersionControlError error)
        {
            return new(Api.Properties.Resources.FailedCheckoutError, $"{error.ErrorMessage} {error.ErrorDetails}");
        }
    }
}
