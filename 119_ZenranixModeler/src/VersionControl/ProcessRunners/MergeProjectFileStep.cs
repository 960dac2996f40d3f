/*
 * Adds a step without progress reporting that merges the project file through the update worker
 * using the conflict-check state; it never cancels the process itself.
 */
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class MergeProjectFileStep : MergeProcessStep
	{
		public void Add(IProcess process, RevCheckConflictState state, IUpdateWorker updateWorker)
		{
			AddProcessStep(process, Resources.MergeProjectFileStepTitle, Resources.MergeProjectFileStepDescription, false, (info) =>
			{
				updateWorker.MergeProjectFile(state);
			});
		}
	}
}
