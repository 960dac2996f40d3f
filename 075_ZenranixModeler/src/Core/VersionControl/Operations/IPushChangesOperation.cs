/*
 * Pushes changes from a project directory; branchNames is params, so callers may pass zero or more
 * names.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IPushChangesOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(string projectDirectory, params string[] branchNames);
}
