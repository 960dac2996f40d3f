/*
 * Builds the step list of an Svn merge process from an SvnMergeState. When the entire branch is
 * merged with collaboration on, it first syncs with the web modeler and updates the end revision.
 * It then checks the start and end revisions, backs up the project, loads its info, gathers a
 * tree-conflict blacklist for a whole-branch merge, and runs the Svn merge. Finally it converts
 * the base and head conflict files, merges the project file, converts the project for a Rev merge,
 * checks file conflicts, and refreshes the project and status cache.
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
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    internal class SvnMerger : IMerger
    {
        private readonly IDialogs dialogs;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly ILogManager logManager;
        private readonly ISvnConnector svnConnector;
        private readonly IUpdateWorker updateWorker;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IProjectRefresher projectRefresher;
        private readonly IVersionControlManager versionControlManager;
        private readonly IRevConverter converter;

        public SvnMerger(
            IDialogs dialogs,
            ICollaborationProvider collaborationProvider,
            ISprintrConnector sprintrConnector,
            IHelpPageOpener helpPageOpener,
            ILogManager logManager,
            ISvnConnector svnConnector,
            IUpdateWorker updateWorker,
            IFileSystemPluginRegistry fileSystemPluginRegistry,
            IStatusCacheManager statusCacheManager,
            ILocalCheckoutFactory localCheckoutFactory,
            IProjectRefresher projectRefresher,
            IVersionControlManager versionControlManager,
            IRevConverter converter)
        {
            this.dialogs = dialogs;
            this.collaborationProvider = collaborationProvider;
            this.sprintrConnector = sprintrConnector;
            this.helpPageOpener = helpPageOpener;
            this.logManager = logManager;
            this.svnConnector = svnConnector;
            this.updateWorker = updateWorker;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.statusCacheManager = statusCacheManager;
            this.localCheckoutFactory = localCheckoutFactory;
            this.projectRefresher = projectRefresher;
            this.versionControlManager = versionControlManager;
            this.converter = converter;
        }

        public void AddSteps(Core.IProject project, IProcess process, IMergeState state)
        {
            // Any other state type throws before a step is added.
            if (!(state is SvnMergeState svnMergeState))
            {
                throw new System.InvalidOperationException("Expected SVN merge state.");
            }

            // Unlike the Git merger, this is gated on MergeEntireBranch rather than on a normal
            // merge type.
            if (svnMergeState.MergeEntireBranch && this.collaborationProvider.IsCollaborationEnabled())
            {
                new SyncWithWebModelerStep(collaborationProvider, sprintrConnector, helpPageOpener, dialogs, logManager).Add(process, svnMergeState);
                new UpdateEndRevisionStep().Add(process, svnMergeState, this.svnConnector);
            }

            // Both revisions are read from the state through delegates when their check runs, so
            // an end revision changed by an earlier step is the one checked. The start revision is
            // checked one revision earlier, and the end revision as is.
            new CheckVersionStep().Add(process, svnMergeState, this.updateWorker, () => Revision.Num(svnMergeState.StartRevision), true, "start");
            new CheckVersionStep().Add(process, svnMergeState, this.updateWorker, () => Revision.Num(svnMergeState.EndRevision), false, "end");
            new BackupProjectStep().Add(process, svnMergeState, this.updateWorker);
            new LoadMprInfoStep().Add(process, svnMergeState, this.projectRefresher);
            // The blacklist step is added only for whole-branch merges, whether or not
            // collaboration is enabled.
            if (svnMergeState.MergeEntireBranch)
            {
                new GatherTreeConflictBlacklistStep().Add(process, svnMergeState, this.svnConnector, this.localCheckoutFactory);
            }

            // Unlike in the Git merger, the merge step is added for every merge type.
            new SvnMergeStep(this.versionControlManager).Add(process, svnMergeState);
            new ConvertFileStep().Add(process, svnMergeState, this.updateWorker, s => s.ConflictBaseFilePath, "start revision");
            new ConvertFileStep().Add(process, svnMergeState, this.updateWorker, s => s.ConflictHeadFilePath, "end revision");
            new MergeProjectFileStep().Add(process, svnMergeState, this.updateWorker);
            // Only a Rev merge gets the project conversion, placed after the project file merge
            // and before the conflict check.
            if (svnMergeState.MergeType == MergeType.Rev)
            {
                new ConvertProjectStep().Add(process, svnMergeState, this.converter);
            }

            // A conflict error marks this step cancelled, ahead of the project and cache refresh.
            new CheckFileConflictsStep().Add(process, svnMergeState, this.updateWorker);
            new RefreshProjectStep().Add(process, svnMergeState, this.projectRefresher, this.fileSystemPluginRegistry);

            new RefreshCacheStep().Add(process, this.statusCacheManager);
        }
    }
}
