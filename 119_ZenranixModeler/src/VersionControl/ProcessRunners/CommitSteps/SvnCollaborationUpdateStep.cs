/*
 * Adds the Subversion collaboration-update step, passing the worker's CollaborationUpdate
 * directly; unlike the Git variant it makes no follow-up commit of local changes afterwards.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps
{
	internal class SvnCollaborationUpdateStep : CommitProcessStep
	{
		public void Add(
			IProject project,
			IProcess process,
			CommitState state,
			ICommitWorker commitWorker)
		{
			AddCommitStep(project, process, state, Resources.CommitCollaborationUpdateStepTitle, Resources.CommitCollaborationUpdateStepDescription, commitWorker.CollaborationUpdate);
		}
	}
}
