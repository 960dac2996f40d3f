/*
 * Adds a merge step with progress reporting that converts the project at state.ProjectFilePath if
 * the converter finds it necessary; the step itself never marks the process cancelled.
 */
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class ConvertProjectStep : MergeProcessStep
	{
		public void Add(IProcess process, IMergeState state, IRevConverter converter)
		{
			AddProcessStep(process, Resources.ConvertProjectProcessTitle, Resources.ConvertProjectProcessDescription, true, (info) =>
			{
				converter.SilentlyConvertIfNeeded(info, state.ProjectFilePath);
			});
		}
	}
}
