/*
 * Runs a Git merge as one process step: GitMerge fetches the merge operation for the repository's
 * version control system, executes it with progress forwarded, and on failure records the error in
 * the state so the step can cancel the process.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class GitMergeStep : MergeProcessStep
	{
		private readonly IVersionControlManager versionControlManager;

		public GitMergeStep(IVersionControlManager versionControlManager)
		{
			this.versionControlManager = versionControlManager;
		}

		public void Add(IProcess process, GitMergeState state)
		{
			AddProcessStep(process, Resources.MergeChangesStepTitle, Resources.MergeChangesStepDescription, false, (info) =>
			{
				if (!GitMerge(state, info.ReportProgress))
				{
					info.Cancelled = true;
				}
			});
		}

		private bool GitMerge(GitMergeState state, System.Action<long, long> reportProgress)
		{
			IMergeOperation mergeOperation = versionControlManager.GetOperation<IMergeOperation>(state.Repository.VersionControlSystem);
			// The false argument fills the slot that SvnMergeStep uses for its reintegrate flag,
			// so merges through this step never reintegrate.
			MergeRequest request = new MergeRequest(state, false, reportProgress);
			if (mergeOperation.Execute(request).IsError(out VersionControlError error))
			{
				// Every merge failure is stored with Error severity, unlike SvnMergeStep, which
				// downgrades an outdated working copy to informational.
				state.ProcessError = new VersionControlErrorContainer(error, ErrorSeverity.Error);
				return false;
			}

			return true;
		}
	}
}
