/*
 * Checks a project's working copy, returning a WorkingCopyCheckResult or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckWorkingCopyOperation : IVersionControlOperation
{
    Result<WorkingCopyCheckResult, VersionControlError> Execute(string projectDirectory);

    /// <summary>
    /// Same check for the rebase case, with the same input and result types.
    /// </summary>
    Result<WorkingCopyCheckResult, VersionControlError> ExecuteInRebase(string projectDirectory);
}
