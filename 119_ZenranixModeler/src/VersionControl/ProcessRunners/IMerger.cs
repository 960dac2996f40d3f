/*
 * Adds merge steps for a project to a process the caller already owns, driven by the merge state.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	public interface IMerger
	{
		void AddSteps(IProject project, IProcess process, IMergeState state);
	}
}
