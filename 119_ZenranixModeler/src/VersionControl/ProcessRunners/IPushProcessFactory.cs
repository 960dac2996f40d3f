/*
 * Builds a runnable push process for a project from the given commit state.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal interface IPushProcessFactory
	{
		IProcessRunner CreatePushProcess(IProject project, CommitState state);
	}
}
