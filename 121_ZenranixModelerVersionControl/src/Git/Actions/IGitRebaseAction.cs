/*
 * Declares the rebase entry points: start, continue and abort each take a RevRebaseState and
 * return a RebaseStatus or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Git.Actions;

public interface IGitRebaseAction
{
    Result<RebaseStatus, VersionControlError> Rebase(RevRebaseState state);
    Result<RebaseStatus, VersionControlError> Continue(RevRebaseState state);
    Result<RebaseStatus, VersionControlError> Abort(RevRebaseState state);
}
