/*
 * Runs a Subversion merge as one process step, reintegrating when the state's ReintegrateBranch
 * flag is set, and records any failure in the state so the step can cancel the process.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class SvnMergeStep : MergeProcessStep
	{
		private readonly IVersionControlManager versionControlManager;

		public SvnMergeStep(IVersionControlManager versionControlManager)
		{
			this.versionControlManager = versionControlManager;
		}

		public void Add(IProcess process, SvnMergeState state)
		{
			AddProcessStep(process, Resources.MergeChangesStepTitle, Resources.MergeChangesStepDescription, false, (info) =>
			{
				// Any failure cancels the process, including an outdated working copy, which is
				// merely recorded with informational severity.
				if (!SvnMerge(state, info.ReportProgress, state.ReintegrateBranch))
				{
					info.Cancelled = true;
				}
			});
		}

		private bool SvnMerge(SvnMergeState state, System.Action<long, long> reportProgress, bool reintegrate)
		{
			Result<Nothing, VersionControlError> result = versionControlManager.GetOperation<IMergeOperation>(VersionControlSystem.Svn)
				.Execute(new MergeRequest(state, reintegrate, reportProgress));

			if (result.IsError(out VersionControlError error))
			{
				// An OutdatedWorkingCopyError gets Informational severity; every other error is
				// stored as Error.
				var errorSeverity = error is OutdatedWorkingCopyError ? ErrorSeverity.Informational : ErrorSeverity.Error;
				state.ProcessError = new VersionControlErrorContainer(error, errorSeverity);
			}

			// Returns true only on success; on failure the branch above has already filled
			// ProcessError.
			return result.IsOk;
		}
	}
}
