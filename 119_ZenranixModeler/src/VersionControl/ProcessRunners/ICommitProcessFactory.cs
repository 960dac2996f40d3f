/*
 * Builds a runnable commit process for a project from the given commit state.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	public interface ICommitProcessFactory
	{
		IProcessRunner CreateCommitProcess(IProject project, CommitState state);
	}
}
