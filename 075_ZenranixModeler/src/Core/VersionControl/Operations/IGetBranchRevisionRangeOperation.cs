/*
 * Finds a branch's revision range from a GetBranchRevisionRangeRequest, returning a
 * BranchRevisionRangeResult or a VersionControlError when the lookup fails.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetBranchRevisionRangeOperation : IVersionControlOperation
{
    Result<BranchRevisionRangeResult, VersionControlError> Execute(GetBranchRevisionRangeRequest request);
}
