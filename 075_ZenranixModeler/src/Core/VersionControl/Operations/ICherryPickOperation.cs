/*
 * Applies a cherry-pick described by a CherryPickRequest, returning Nothing on success or a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

public interface ICherryPickOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(CherryPickRequest request);
}
