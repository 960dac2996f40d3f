/*
 * Asks whether a remote repository is empty, taking a request object and returning either the
 * check result or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckRemoteRepositoryEmptyOperation : IVersionControlOperation
{
    Result<CheckRemoteRepositoryEmptyResult, VersionControlError> Execute(CheckRemoteRepositoryEmptyRequest request);
}
