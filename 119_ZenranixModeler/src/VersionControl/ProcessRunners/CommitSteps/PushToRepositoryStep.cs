using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps
{
	internal class PushToRepositoryStep : CommitProcessStep
	{
		public void Add(
			IProject project,
			IProcess process,
			CommitState state,
			ICommitWorker commitWorker)
		{
			// Success always goes on; on failure the error is kept on the state.
			AddCommitStep(project, process, state, Resources.PushToRepositoryStepTitle, Resources.PushToRepositoryStepDescription, (p, s, i) =>
				{
					if (!commitWorker.PushToRepository(p, s.PushKind).IsError(out var error))
						return true;
					s.ProcessError = error;
					// never stop the PD process (so that we can rollback to the original state and retry)
					// -> unless this is part of a collaboration process or we are only pushing now (the latter comes from the error message)
					return !s.IsCollaborationCommitInProgress && s.PushKind == PushKind.Auto;
				});
		}
	}
}
