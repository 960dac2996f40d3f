/*
 * Builds a runnable push process for a project: it creates a process titled for pushing, wraps it
 * in a runner, and adds either a bare push step or, on collaboration branches, a push framed by
 * branch-commit start and finish steps. All added steps share the given commit state and worker.
 */
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	[Service]
	internal class PushProcessFactory : IPushProcessFactory
	{
		private readonly ICommitWorker commitWorker;
		private readonly ICollaborationProvider collaborationProvider;
		private readonly IProcessFactory processFactory;
		private readonly IProcessRunnerFactory processRunnerFactory;

		public PushProcessFactory(ICommitWorker commitWorker, ICollaborationProvider collaborationProvider, IProcessFactory processFactory, IProcessRunnerFactory processRunnerFactory)
		{
			this.commitWorker = commitWorker;
			this.collaborationProvider = collaborationProvider;
			this.processFactory = processFactory;
			this.processRunnerFactory = processRunnerFactory;
		}

		public IProcessRunner CreatePushProcess(IProject project, CommitState state)
		{
			var process = processFactory.Create(Resources.PushProcessTitle, false);
			var processRunner = processRunnerFactory.Create(process);
			if (collaborationProvider.IsCollaborationBranch(project))
			{
				// Order matters here: the branch commit is started before pushing and finished
				// after it, with all three steps reading and writing the same state.
				new StartBranchCommitStep().Add(project, process, state, commitWorker);
				new PushToRepositoryStep().Add(project, process, state, commitWorker);
				new FinishBranchCommitStep().Add(project, process, state, commitWorker);
			}
			else
			{
				// Any branch that is not a collaboration branch pushes without the start and
				// finish steps.
				new PushToRepositoryStep().Add(project, process, state, commitWorker);
			}
			return processRunner;
		}
	}
}
