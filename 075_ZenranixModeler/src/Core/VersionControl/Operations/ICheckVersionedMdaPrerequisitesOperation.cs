/*
 * Checks versioned MDA prerequisites for a directory; success carries Nothing, so only the error
 * side holds information.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckVersionedMdaPrerequisitesOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(string projectDirectory);
}
