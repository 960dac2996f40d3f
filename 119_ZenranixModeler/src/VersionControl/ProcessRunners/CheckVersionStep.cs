/*
 * Adds a merge step that checks one revision of the merge state's repository and branch through
 * the update worker. The step's title and description are built from the caller's revision
 * description. On error, the step records the error on the state and marks itself cancelled.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility.Progress;
using static Zenranix.Modeler.Utility.ResultOkErrorUtil;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    internal class CheckVersionStep : MergeProcessStep
    {
        public void Add(IProcess process, IMergeState state, IUpdateWorker updateWorker, Func<Revision> revision, bool oneRevisionEarlier, string revisionDescription)
        {
            AddProcessStep(
                process,
                $"Check {revisionDescription} revision",
                $"Checking {revisionDescription} revision...",
                false,
                info =>
                {
                    // The revision delegate is called when the step runs, not when it is added. A
                    // revision that an earlier step writes into the state is therefore the one
                    // that gets checked.
                    if (updateWorker.CheckVersion(
                                state,
                                state.Repository,
                                state.Branch,
                                revision(),
                                oneRevisionEarlier,
                                revisionDescription)
                            .IsError(out VersionControlError error))
                    {
                        state.ProcessError = new VersionControlErrorContainer(error, ErrorSeverity.Error);
                        info.Cancelled = true;
                    }
                });
        }
    }
}
