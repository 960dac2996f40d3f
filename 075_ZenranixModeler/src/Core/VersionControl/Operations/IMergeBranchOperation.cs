/*
 * Declares a version-control operation that runs a merge from a MergeBranchRequest and returns
 * either Nothing on success or a VersionControlError.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations
{
    [RegisterAll]
    public interface IMergeBranchOperation : IVersionControlOperation
    {
        Result<Nothing, VersionControlError> Execute(MergeBranchRequest updateRequest);
    }
}
