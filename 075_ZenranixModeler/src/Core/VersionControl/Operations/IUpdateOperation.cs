/*
 * Updates a project as described by an UpdateRequest, returning an UpdateResult or a
 * VersionControlError when the update fails.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IUpdateOperation : IVersionControlOperation
{
    Result<UpdateResult, VersionControlError> Execute(UpdateRequest updateRequest);
}
