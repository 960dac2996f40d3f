/*
 * Builds the step list of a Git merge process, and requires a GitMergeState. It optionally syncs
 * with the web modeler and fetches, checks the latest revision, backs up the project and loads its
 * info, and runs the Git merge for a normal merge. It then converts the base and head conflict
 * files, merges the project file, checks for file conflicts, and refreshes the project and the
 * status cache. All steps share the one GitMergeState passed in.
 */
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    internal class GitMerger : IMerger
    {
        private readonly IDialogs dialogs;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly ILogManager logManager;
        private readonly IUpdateWorker updateWorker;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IProjectRefresher projectRefresher;
        private readonly IVersionControlManager versionControlManager;

        public GitMerger(
            IDialogs dialogs,
            ICollaborationProvider collaborationProvider,
            ISprintrConnector sprintrConnector,
            IHelpPageOpener helpPageOpener,
            ILogManager logManager,
            IUpdateWorker updateWorker,
            IFileSystemPluginRegistry fileSystemPluginRegistry,
            IStatusCacheManager statusCacheManager,
            IProjectRefresher projectRefresher,
            IVersionControlManager versionControlManager)
        {
            this.dialogs = dialogs;
            this.collaborationProvider = collaborationProvider;
            this.sprintrConnector = sprintrConnector;
            this.helpPageOpener = helpPageOpener;
            this.logManager = logManager;
            this.updateWorker = updateWorker;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.statusCacheManager = statusCacheManager;
            this.projectRefresher = projectRefresher;
            this.versionControlManager = versionControlManager;
        }

        public void AddSteps(Core.IProject project, IProcess process, IMergeState state)
        {
            // A state of any other type, such as an SvnMergeState, stops step building with an
            // exception before any step is added.
            if (!(state is GitMergeState gitMergeState))
            {
                throw new System.InvalidOperationException("Expected Git merge state.");
            }

            // Syncing with the web modeler and fetching happen only for a normal merge with
            // collaboration enabled, so the later merge sees remote changes.
            if (state.MergeType == MergeType.Normal
                && this.collaborationProvider.IsCollaborationEnabled())
            {
                new SyncWithWebModelerStep(collaborationProvider, sprintrConnector, helpPageOpener, dialogs, logManager).Add(process, gitMergeState);
                new FetchAfterReadingStudioChangesStep().Add(process, gitMergeState, this.versionControlManager);
            }

            // The head revision is checked with oneRevisionEarlier set to true, and its delegate
            // always returns Revision.Head.
            new CheckVersionStep().Add(process, gitMergeState, this.updateWorker, () => Revision.Head, true, "latest");
            new BackupProjectStep().Add(process, gitMergeState, this.updateWorker);
            new LoadMprInfoStep().Add(process, gitMergeState, this.projectRefresher);
            // The actual Git merge runs only for a normal merge; a reversed merge goes straight to
            // converting the conflict files.
            if (gitMergeState.MergeType == MergeType.Normal)
            {
                new GitMergeStep(this.versionControlManager).Add(process, gitMergeState);
            }

            // Both conversions are added for either merge type, the base file before the head
            // file. Each description string becomes part of its step's title.
            new ConvertFileStep().Add(process, gitMergeState, this.updateWorker, s => s.ConflictBaseFilePath, "start revision");
            new ConvertFileStep().Add(process, gitMergeState, this.updateWorker, s => s.ConflictHeadFilePath, "end revision");
            new MergeProjectFileStep().Add(process, gitMergeState, this.updateWorker);
            // File conflicts are checked after the project file merge. A conflict error marks this
            // step cancelled ahead of the project refresh that follows.
            new CheckFileConflictsStep().Add(process, gitMergeState, this.updateWorker);
            new RefreshProjectStep().Add(process, gitMergeState, this.projectRefresher, this.fileSystemPluginRegistry);

            // The status cache refresh is added last for either merge type, as in every merger and
            // committer here.
            new RefreshCacheStep().Add(process, this.statusCacheManager);
        }
    }
}
