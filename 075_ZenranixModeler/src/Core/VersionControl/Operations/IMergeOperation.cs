/*
 * Merges as described by a MergeRequest, returning Nothing on success or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IMergeOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(MergeRequest updateRequest);
}
