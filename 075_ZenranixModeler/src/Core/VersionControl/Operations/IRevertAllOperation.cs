/*
 * Reverts all changes in a project directory, returning Nothing or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IRevertAllOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(string projectDirectory);
}
