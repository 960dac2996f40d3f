/*
 * Deletes the branch described by a DeleteBranchRequest, reporting only success or a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IDeleteBranchOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(DeleteBranchRequest deleteBranchRequest);
}
