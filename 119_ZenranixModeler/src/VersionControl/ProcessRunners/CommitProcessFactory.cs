/*
 * Builds a runnable commit process for a project. It picks a committer by the project's version
 * control system and by whether collaboration is enabled, lets that committer add its ordered
 * steps to a fresh process, and wraps the process in a runner. Each committer receives the shared
 * commit worker and status cache manager, and the caller's CommitState is passed on to the
 * committer's steps.
 */
using System;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps;
using Zenranix.Modeler.VersionControl.Status;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    [Service]
    public class CommitProcessFactory : ICommitProcessFactory
    {
        private readonly IStatusCacheManager statusCacheManager;
        private readonly ICommitWorker commitWorker;
        private readonly IVersionControlManager versionControlManager;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IProcessFactory processFactory;
        private readonly IProcessRunnerFactory processRunnerFactory;

        public CommitProcessFactory(
            IStatusCacheManager statusCacheManager,
            ICommitWorker commitWorker,
            IVersionControlManager versionControlManager,
            ICollaborationProvider collaborationProvider,
            IProcessFactory processFactory,
            IProcessRunnerFactory processRunnerFactory)
        {
            this.statusCacheManager = statusCacheManager;
            this.commitWorker = commitWorker;
            this.versionControlManager = versionControlManager;
            this.collaborationProvider = collaborationProvider;
            this.processFactory = processFactory;
            this.processRunnerFactory = processRunnerFactory;
        }

        /// <summary>
        /// Git is checked before Svn, so a system that supports both gets a Git committer. For
        /// example, a Git project with collaboration on gets GitCollaborationCommitter.
        /// </summary>
        private ICommitter CreateCommitter(IProject project)
        {
            var isCollaborationEnabled = collaborationProvider.IsCollaborationEnabled();

            var versionControlSystem = versionControlManager.GetProjectVersioningInfo(project.FilePath).VersionControlSystem;
            if (versionControlSystem.Supports(RepositoryType.Git))
                return isCollaborationEnabled
                    ? new GitCollaborationCommitter(commitWorker, statusCacheManager)
                    : new GitNonCollaborationCommitter(commitWorker, statusCacheManager);

            if (versionControlSystem.Supports(RepositoryType.Svn))
                return isCollaborationEnabled
                    ? new SvnCollaborationCommitter(commitWorker, statusCacheManager)
                    : new SvnNonCollaborationCommitter(commitWorker, statusCacheManager);

            // Reached when the project's system supports neither Git nor Svn; no process is
            // created in that case.
            throw new ArgumentException("A version control system for the committer should exist.");
        }

        /// <summary>
        /// The process is created with the commit title and a false flag. All steps are added
        /// before the runner is made, so the runner receives the full step list.
        /// </summary>
        public IProcessRunner CreateCommitProcess(IProject project, CommitState state)
        {
            var committer = CreateCommitter(project);
            IProcess process = processFactory.Create(Zenranix.Modeler.Properties.Resources.CommitProcessTitle, false);
            committer.AddSteps(project, process, state);
            return processRunnerFactory.Create(process);
        }
    }
}
