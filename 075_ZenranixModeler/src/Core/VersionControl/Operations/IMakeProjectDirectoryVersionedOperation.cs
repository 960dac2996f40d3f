/*
 * Puts a project directory under version control as described by a MakeDirectoryVersionedRequest,
 * returning Nothing or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IMakeProjectDirectoryVersionedOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(MakeDirectoryVersionedRequest request);
}
