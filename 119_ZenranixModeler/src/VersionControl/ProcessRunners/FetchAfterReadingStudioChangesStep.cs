/*
 * Adds a merge step without progress reporting that runs the fetch operation for the project
 * directory and stops the process if the fetch fails.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class FetchAfterReadingStudioChangesStep : MergeProcessStep
	{
		public void Add(IProcess process, GitMergeState state, IVersionControlManager versionControlManager)
		{
			AddProcessStep(process, Resources.FetchAfterStudioReadTitle, Resources.FetchAfterStudioReadDescription, false, (info) =>
			{
				// The operation is looked up by the project directory rather than by a version
				// control system, and the same directory is passed on to Execute.
				if (versionControlManager.GetOperation<IFetchOperation>(state.ProjectDirectory).Execute(state.ProjectDirectory).IsError(out VersionControlError error))
				{
					// Only the error's details are kept, wrapped under a generic retrieval-failed
					// message, and the process is then cancelled.
					state.ProcessError = new VersionControlErrorContainer(Resources.RetrieveWebModelerChangesDuringMergeFailed, ErrorSeverity.Error, error.ErrorDetails);
					info.Cancelled = true;
				}
			});
		}
	}
}
