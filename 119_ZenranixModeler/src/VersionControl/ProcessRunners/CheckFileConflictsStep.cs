/*
 * Adds a merge step that runs the update worker's file-conflict check on the shared merge state.
 * When the check returns an error, the step stores that error on the state and cancels the rest of
 * the process.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;
using static Zenranix.Modeler.Utility.ResultOkErrorUtil;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    internal class CheckFileConflictsStep : MergeProcessStep
    {
        public void Add(IProcess process, IMergeState state, IUpdateWorker updateWorker)
        {
            AddProcessStep(
                process,
                Resources.CheckFileConflictsStepTitle,
                Resources.CheckFileConflictsStepDescription,
                false,
                info =>
                {
                    if (updateWorker.CheckFileConflicts(state).IsError(out VersionControlError error))
                    {
                        state.ProcessError = new VersionControlErrorContainer(error, ErrorSeverity.Error);
                        // The stored error and the cancelled flag are set only on failure; a
                        // successful check leaves the state untouched.
                        info.Cancelled = true;
                    }
                });
        }
    }
}
