/*
 * Reports as a bool whether a project directory has local changes, or returns a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IHasLocalChangesOperation : IVersionControlOperation
{
    Result<bool, VersionControlError> Execute(string projectDirectory);
}
