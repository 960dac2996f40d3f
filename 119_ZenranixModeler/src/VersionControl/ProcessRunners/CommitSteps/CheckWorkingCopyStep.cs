/*
 * Adds one commit step to a process that shows the check-working-copy text and then runs the
 * commit worker's CheckWorkingCopy against the project and commit state.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps
{
	internal class CheckWorkingCopyStep : CommitProcessStep
	{
		public void Add(
			IProject project,
			IProcess process,
			CommitState state,
			ICommitWorker commitWorker)
		{
			AddCommitStep(project, process, state, Resources.CommitCheckWorkingCopyStepTitle, Resources.CommitCheckWorkingCopyStepDescription, commitWorker.CheckWorkingCopy);
		}
	}
}
