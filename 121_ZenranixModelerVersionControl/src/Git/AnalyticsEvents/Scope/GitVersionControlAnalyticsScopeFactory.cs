/*
 * Each method creates an analytics scope through the base class's Open. It hands Open a function
 * that takes the context and builds the scope with two callbacks: one makes the started event, the
 * other makes the completed event from the scope's correlation id, result and reason. OpenAction
 * and OpenOperation cover the common case and derive both event names from one prefix, so
 * "GIT_PUSH" gives GIT_PUSH_STARTED and GIT_PUSH_COMPLETED. Action scopes also record the client
 * and the id of their enclosing operation; operation scopes record neither. Methods that need
 * their own event types build the scope directly.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common.Enums;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope
{
    /// <summary>
    /// Opens the analytics scopes of the Git operations and actions. Each scope sends a started
    /// event when it opens and a completed event when it is accepted; actions record the
    /// operation they run in and the Git client (command line or LibGit2) that runs them.
    /// </summary>
    [Service]
    internal class GitVersionControlAnalyticsScopeFactory : VersionControlAnalyticScopeFactory, IGitVersionControlAnalyticsScopeFactory
    {
        /// <summary>
        /// The event manager and root context are held by the base class, whose eventManager the
        /// scopes below receive.
        /// </summary>
        public GitVersionControlAnalyticsScopeFactory(IAnalyticsEventManager eventManager, IRootContext rootContext)
            : base(eventManager, rootContext)
        {
        }

        /// <summary>
        /// Overrides the base update scope. The started event is the generic Git type named
        /// UPDATE_STARTED, while the completed event is the update-specific one.
        /// </summary>
        public override IVersionControlAnalyticsScope OpenUpdateOperationScope() =>
            Open(context => new GitAnalyticsScope(eventManager, context,
                scope => new GitOperationStartedEvent("UPDATE_STARTED", scope.CorrelationId, scope.ScopeContext),
                scope => new UpdateOperationCompletedEvent(scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        /// <summary>
        /// The mode is sent as an extra started-event field under the key "mode", by its enum name.
        /// </summary>
        public IVersionControlAnalyticsScope OpenFetchActionScope(GitVersionControlClient client, GitTriggeredMode mode) =>
            OpenAction("GIT_FETCH", client, ("mode", mode.ToString()));

        /// <summary>
        /// Returns the concrete clone scope type so callers can reach its clone-specific members.
        /// Its events are chosen by that class, not here.
        /// </summary>
        public GitCloneActionAnalyticsScope OpenCloneActionScope(GitVersionControlClient client, GitRepositoryCloneType requestedCloneType) =>
            Open(context => new GitCloneActionAnalyticsScope(eventManager, context, client, requestedCloneType));

        /// <summary>
        /// The started event records the client and the action scope's operation id, which is read
        /// through a cast to GitActionAnalyticsScope.
        /// </summary>
        public IVersionControlAnalyticsScope OpenCheckDirectoryActionScope(GitVersionControlClient client) =>
            Open(context => new GitActionAnalyticsScope(eventManager, context,
                scope => new GitCheckDirectoryActionStartedEvent(scope.CorrelationId, ((GitActionAnalyticsScope)scope).OperationId, client, scope.ScopeContext),
                scope => new GitCheckDirectoryActionCompletedEvent(scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        public IVersionControlAnalyticsScope OpenCleanActionScope(GitVersionControlClient client) =>
            Open(context => new GitActionAnalyticsScope(eventManager, context,
                scope => new GitCleanActionStartedEvent(scope.CorrelationId, ((GitActionAnalyticsScope)scope).OperationId, client, scope.ScopeContext),
                scope => new GitCleanActionCompletedEvent(scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        public IVersionControlAnalyticsScope OpenSilentPullActionScope(GitVersionControlClient client) =>
            OpenAction("GIT_SILENT_PULL", client);

        public IVersionControlAnalyticsScope OpenCopyDirectoryWithFilesActionScope(GitVersionControlClient client) =>
            Open(context => new GitActionAnalyticsScope(eventManager, context,
                scope => new CopyDirectoryWithFilesActionStartedEvent(scope.CorrelationId, ((GitActionAnalyticsScope)scope).OperationId, client, scope.ScopeContext),
                scope => new CopyDirectoryWithFilesActionCompletedEvent(scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        public IVersionControlAnalyticsScope OpenPushActionScope(GitVersionControlClient client) =>
            OpenAction("GIT_PUSH", client);

        /// <summary>
        /// Commit and checkout operations use their own event types. These take the command mode or
        /// the project id in place of generic fields.
        /// </summary>
        public IVersionControlAnalyticsScope OpenCommitOperationScope(CommandMode commandMode) =>
            Open(context => new GitAnalyticsScope(eventManager, context,
                scope => new CommitVersionControlOperationStartedEvent(scope.CorrelationId, scope.ScopeContext, commandMode),
                scope => new CommitOperationCompletedEvent(scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        /// <summary>
        /// Operations take no client; the mode becomes a field named "mode".
        /// </summary>
        public IVersionControlAnalyticsScope OpenOptimizeStorageOperationScope(GitTriggeredMode mode) =>
            OpenOperation("OPTIMIZE_STORAGE", ("mode", mode.ToString()));

        public IVersionControlAnalyticsScope OpenDownloadBranchOperationScope(string sprintrProjectId) =>
            Open(context => new GitAnalyticsScope(eventManager, context,
                scope => new CheckoutVersionControlOperationStartedEvent(scope.CorrelationId, scope.ScopeContext, sprintrProjectId),
                scope => new CheckoutOperationCompletedEvent(scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        public IVersionControlAnalyticsScope OpenPushOperationScope() =>
            OpenOperation("PUSH");

        public IVersionControlAnalyticsScope OpenMergeActionScope(GitVersionControlClient client) =>
            OpenAction("GIT_MERGE", client);

        public IVersionControlAnalyticsScope OpenRebaseActionScope(GitVersionControlClient client, RebaseOption option) =>
            OpenAction("GIT_REBASE", client, ("option", option.ToString()));

        /// <summary>
        /// unusedSpace is sent under "unused_space" as the string from long.ToString, so 1048576
        /// becomes "1048576".
        /// </summary>
        public IVersionControlAnalyticsScope OpenVacuumOperationScope(long unusedSpace) =>
            OpenOperation("VACUUM", ("unused_space", unusedSpace.ToString()));

        public IVersionControlAnalyticsScope OpenRepositoryConversionScope(GitVersionControlClient client) =>
            OpenAction("GIT_REPOSITORY_CONVERSION", client);

        public IVersionControlAnalyticsScope OpenShowActionScope(GitVersionControlClient client) =>
            OpenAction("GIT_SHOW", client);

        public IVersionControlAnalyticsScope OpenRepositoryReFetchScope(GitVersionControlClient client) =>
            OpenAction("GIT_REPOSITORY_REFETCH", client);

        /// <summary>
        /// name must have no suffix, because _STARTED and _COMPLETED are appended to it. The params
        /// fields, which are empty when none are given, go to the started event only; the completed
        /// event carries just the result and the reason.
        /// </summary>
        private IVersionControlAnalyticsScope OpenAction(string name, GitVersionControlClient client, params (string Key, string Value)[] fields) =>
            Open(context => new GitActionAnalyticsScope(eventManager, context,
                scope => new GitActionStartedEvent(name + "_STARTED", scope.CorrelationId, ((GitActionAnalyticsScope)scope).OperationId, client, scope.ScopeContext, fields),
                scope => new GitActionCompletedEvent(name + "_COMPLETED", scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));

        /// <summary>
        /// Follows the same pattern as OpenAction but builds a GitAnalyticsScope, so no client or
        /// operation id is recorded.
        /// </summary>
        private IVersionControlAnalyticsScope OpenOperation(string name, params (string Key, string Value)[] fields) =>
            Open(context => new GitAnalyticsScope(eventManager, context,
                scope => new GitOperationStartedEvent(name + "_STARTED", scope.CorrelationId, scope.ScopeContext, fields),
                scope => new GitOperationCompletedEvent(name + "_COMPLETED", scope.CorrelationId, scope.ScopeResult, scope.ScopeReason)));
    }
}
