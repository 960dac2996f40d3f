/*
 * Adds the step that closes a branch commit by running the worker's FinishBranchCommit, shown with
 * the finish-sync title and description from the version control resources.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps
{
	internal class FinishBranchCommitStep : CommitProcessStep
	{
		public void Add(
			IProject project,
			IProcess process,
			CommitState state,
			ICommitWorker commitWorker)
		{
			AddCommitStep(project, process, state, Resources.FinishStudioSyncStepTitle, Resources.FinishStudioSyncStepDescription, commitWorker.FinishBranchCommit);
		}
	}
}
