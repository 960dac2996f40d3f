/*
 * Base class for commit steps: each AddCommitStep overload adapts a worker callback to one process
 * step that first reports its description and then runs the callback, cancelling the process when
 * the callback returns false.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners.CommitSteps
{
	public abstract class CommitProcessStep
	{
		protected void AddCommitStep(
			IProject project,
			IProcess process,
			CommitState state,
			string title,
			string description, 
			System.Func<IProject, CommitState, bool> func)
		{
			// Drops the progress info so that a two-argument bool callback fits the progress-aware
			// overload.
			AddCommitStep(project, process, state, title, description, (_project, _state, _info) => { return func(_project, _state); });
		}

		protected void AddCommitStep(
			IProject project,
			IProcess process,
			CommitState state,
			string title,
			string description, 
			System.Action<IProject, CommitState> action)
		{
			// A void action is always treated as success, so steps built through this overload
			// never cancel the process on their own.
			AddCommitStep(project, process, state, title, description, (_project, _state, _info) =>
				{
					action(_project, _state);
					return true;
				});
		}
		
		protected void AddCommitStep(
			IProject project,
			IProcess process,
			CommitState state,
			string title,
			string description,
			System.Func<IProject, CommitState, IProgressInfo, bool> func)
		{
			process.AddStep(title, false, (info) =>
			{
				info.ReportMessage(description);
				if (!func(project, state, info))
				{
					info.Cancelled = true;
				}
			});
		}
	}
}
