/*
 * Adds a progress-reporting step that loads the project's MPR info into
 * state.MprInfoBeforeOperation, which RefreshProjectStep later passes to RefreshProject.
 */
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class LoadMprInfoStep : MergeProcessStep
	{
		public void Add(IProcess process, RevCheckConflictState state, IProjectRefresher projectRefresher)
		{
			AddProcessStep(process, Resources.LoadMprInfoStepTitle, Resources.LoadMprInfoStepDescription, true, (info) =>
			{
				state.MprInfoBeforeOperation = projectRefresher.LoadMprInfo(state.Project, info);
			});
		}
	}
}
