/*
 * Builds a runnable merge process for a project from the given merge state, returned as a process
 * runner.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	public interface IMergeProcessFactory
	{
		IProcessRunner CreateMergeProcess(IProject project, IMergeState state);
	}
}
