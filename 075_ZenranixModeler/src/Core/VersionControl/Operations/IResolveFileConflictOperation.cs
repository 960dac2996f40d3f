/*
 * Resolves a file conflict in a repository directory with a resolution passed as a string, for the
 * file at a relative path, returning Nothing or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IResolveFileConflictOperation : IVersionControlOperation
{
    public Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string fileConflictResolution,
        string relativeFilePath);
}
