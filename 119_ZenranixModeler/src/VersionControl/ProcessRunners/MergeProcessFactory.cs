/*
 * Builds a runnable merge process for a project. It picks a Git or Svn merger by the project's
 * version control system, creates an empty process with the merge title, lets the merger add its
 * steps using the caller's merge state, and wraps the process in a runner. The factory holds the
 * collaborators for both mergers and hands them on. Some of them, namely the Svn connector, the
 * local checkout factory and the converter, go only to the Svn merger.
 */
using System;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Svn;
using Core = Zenranix.Modeler.Core;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    [Service]
    internal class MergeProcessFactory : IMergeProcessFactory
    {
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IProcessFactory processFactory;
        private readonly IProcessRunnerFactory processRunnerFactory;
        private readonly IDialogs dialogs;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly ILogManager logManager;
        private readonly ISvnConnector svnConnector;
        private readonly IUpdateWorker updateWorker;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IProjectRefresher projectRefresher;
        /// <summary>
        /// Passed only to the SvnMerger, which uses it for the project conversion of a Rev merge.
        /// </summary>
        private readonly IRevConverter converter;

        public MergeProcessFactory(
            IStatusCacheManager statusCacheManager,
            IVersionControlManager versionControlManager,
            ICollaborationProvider collaborationProvider,
            IProcessFactory processFactory,
            IProcessRunnerFactory processRunnerFactory,
            IDialogs dialogs,
            ISprintrConnector sprintrConnector,
            IHelpPageOpener helpPageOpener,
            ILogManager logManager,
            ISvnConnector svnConnector,
            IUpdateWorker updateWorker,
            IFileSystemPluginRegistry fileSystemPluginRegistry,
            ILocalCheckoutFactory localCheckoutFactory,
            IProjectRefresher projectRefresher,
            IRevConverter converter)
        {
            this.statusCacheManager = statusCacheManager;
            this.versionControlManager = versionControlManager;
            this.collaborationProvider = collaborationProvider;
            this.processFactory = processFactory;
            this.processRunnerFactory = processRunnerFactory;
            this.dialogs = dialogs;
            this.sprintrConnector = sprintrConnector;
            this.helpPageOpener = helpPageOpener;
            this.logManager = logManager;
            this.svnConnector = svnConnector;
            this.updateWorker = updateWorker;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.localCheckoutFactory = localCheckoutFactory;
            this.projectRefresher = projectRefresher;
            this.converter = converter;
        }

        /// <summary>
        /// Git is tested before Svn, so a system supporting both yields a GitMerger. A new merger
        /// is created on each call.
        /// </summary>
        private IMerger CreateMerger(Core.IProject project)
        {
            var versionControlSystem = versionControlManager.GetProjectVersioningInfo(project.FilePath).VersionControlSystem;
            if (versionControlSystem.Supports(RepositoryType.Git))
                return new GitMerger(
                    dialogs,
                    collaborationProvider,
                    sprintrConnector,
                    helpPageOpener,
                    logManager,
                    updateWorker,
                    fileSystemPluginRegistry,
                    statusCacheManager,
                    projectRefresher,
                    versionControlManager);

            if (versionControlSystem.Supports(RepositoryType.Svn))
                return new SvnMerger(
                    dialogs,
                    collaborationProvider,
                    sprintrConnector,
                    helpPageOpener,
                    logManager,
                    svnConnector,
                    updateWorker,
                    fileSystemPluginRegistry,
                    statusCacheManager,
                    localCheckoutFactory,
                    projectRefresher,
                    versionControlManager,
                    converter
                );

            // A system supporting neither repository type throws here, before any process is
            // created.
            throw new ArgumentException("A version control system for the merger should exist.");
        }

        /// <summary>
        /// The merger type must match the state type: a GitMerger throws on a non-Git state and an
        /// SvnMerger throws on a non-Svn state. A caller pairing a Git project with an
        /// SvnMergeState therefore gets an InvalidOperationException while steps are added.
        /// </summary>
        public IProcessRunner CreateMergeProcess(Core.IProject project, IMergeState state)
        {
            var merger = CreateMerger(project);
            // The process is created with the merge title and the same false flag the commit
            // factory passes.
            IProcess process = processFactory.Create(Zenranix.Modeler.Properties.Resources.MergeProcessTitle, false);
            // Steps are added before the runner is created, so the runner is handed the filled
            // process.
            merger.AddSteps(project, process, state);
            return processRunnerFactory.Create(process);
        }
    }
}
