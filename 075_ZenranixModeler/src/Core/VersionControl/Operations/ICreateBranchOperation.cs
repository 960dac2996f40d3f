/*
 * Creates a branch from an ICreateBranchRequest, which exposes only NewBranchName, and returns a
 * CreateBranchResult or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICreateBranchOperation : IVersionControlOperation
{
    Result<CreateBranchResult, VersionControlError> Execute(ICreateBranchRequest createBranchRequest);
}
