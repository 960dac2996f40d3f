/*
 * Opens analytics scopes for Git work through one method per action or operation, extending
 * IVersionControlAnalyticScopeFactory. Every method named as an action scope takes the
 * GitVersionControlClient that ran it; fetch, clone and rebase also take a trigger mode, requested
 * clone type or rebase option. Operation scopes take other context instead: a command mode, a
 * trigger mode, a project id, an unused-space count, or nothing at all for push.
 */
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common.Enums;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope
{
    public interface IGitVersionControlAnalyticsScopeFactory : IVersionControlAnalyticScopeFactory
    {
        IVersionControlAnalyticsScope OpenFetchActionScope(GitVersionControlClient client, GitTriggeredMode mode);
        /// <summary>
        /// The only opener that returns the concrete GitCloneActionAnalyticsScope instead of the
        /// interface.
        /// </summary>
        GitCloneActionAnalyticsScope OpenCloneActionScope(GitVersionControlClient client, GitRepositoryCloneType requestedCloneType);
        IVersionControlAnalyticsScope OpenCheckDirectoryActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenCleanActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenSilentPullActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenCopyDirectoryWithFilesActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenPushActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenCommitOperationScope(CommandMode commandMode);
        IVersionControlAnalyticsScope OpenOptimizeStorageOperationScope(GitTriggeredMode mode);
        IVersionControlAnalyticsScope OpenDownloadBranchOperationScope(string sprintrProjectId);
        /// <summary>
        /// Push has two scopes: this operation scope takes no arguments, while OpenPushActionScope
        /// takes the client.
        /// </summary>
        IVersionControlAnalyticsScope OpenPushOperationScope();
        IVersionControlAnalyticsScope OpenMergeActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenRebaseActionScope(GitVersionControlClient client, RebaseOption option);
        IVersionControlAnalyticsScope OpenVacuumOperationScope(long unusedSpace);
        IVersionControlAnalyticsScope OpenRepositoryConversionScope(GitVersionControlClient client);

        IVersionControlAnalyticsScope OpenShowActionScope(GitVersionControlClient client);
        IVersionControlAnalyticsScope OpenRepositoryReFetchScope(GitVersionControlClient client);
    }
}
