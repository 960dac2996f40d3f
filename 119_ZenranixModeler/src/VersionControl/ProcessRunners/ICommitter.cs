/*
 * Adds commit steps for a project to a process the caller supplies, using commit state.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	public interface ICommitter
	{
		void AddSteps(IProject project, IProcess process, CommitState state);
	}
}
