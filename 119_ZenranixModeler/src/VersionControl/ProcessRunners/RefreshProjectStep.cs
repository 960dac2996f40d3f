/*
 * Adds a progress-reporting step that refreshes the project from the MPR info captured earlier by
 * LoadMprInfoStep, followed by a file-system synchronize step.
 */
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Main.FileSystems;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class RefreshProjectStep : MergeProcessStep
	{
		public void Add(IProcess process, RevCheckConflictState state, IProjectRefresher projectRefresher, IFileSystemPluginRegistry fileSystemPluginRegistry)
		{
			AddProcessStep(process, Resources.RefreshProjectStepTitle, Resources.RefreshProjectStepDescription, true, (info) =>
			{
				projectRefresher.RefreshProject(state.MprInfoBeforeOperation, state.Project, info);
			});
			// A function is passed instead of the project itself, so the project is read from the
			// state each time that function is invoked.
			fileSystemPluginRegistry.AddSynchronizeStep(process, () => state.Project);
		}
	}
}
