/*
 * Base for merge steps: AddProcessStep registers a step that reports its description before
 * running the action, and cancelling is left entirely to each action.
 */
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	public abstract class MergeProcessStep
	{
		public void AddProcessStep(IProcess process, string title, string description, bool reportProgress, System.Action<IProgressInfo> action)
		{
			process.AddStep(title, reportProgress, (info) =>
			{
				info.ReportMessage(description);
				action(info);
			});
		}
	}
}
