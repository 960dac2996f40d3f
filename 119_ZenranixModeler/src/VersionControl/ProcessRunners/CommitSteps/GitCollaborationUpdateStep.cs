/*
 * Adds a collaboration-update step that, after a successful update that leaves local changes,
 * commits those changes right away within the same step.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps
{
	internal class GitCollaborationUpdateStep : CommitProcessStep
	{
		public void Add(
			IProject project,
			IProcess process,
			CommitState state,
			ICommitWorker commitWorker)
		{
			AddCommitStep(project, process, state, Resources.CommitCollaborationUpdateStepTitle, Resources.CommitCollaborationUpdateStepDescription, (p , s, i) =>
			{
				bool collaborationSuccessful = commitWorker.CollaborationUpdate(p, s, i);
				// The follow-up commit overwrites state.Message and its result replaces the
				// update's, so a failed commit cancels the process even though the update itself
				// succeeded.
				if (collaborationSuccessful && s.HasLocalChangesAfterUpdate)
				{
					s.Message = "Merged the latest Zenranix Studio changes.";
					collaborationSuccessful = commitWorker.CommitToRepositorySilent(p, s);
				}
				return collaborationSuccessful;
			});
		}
	}
}
