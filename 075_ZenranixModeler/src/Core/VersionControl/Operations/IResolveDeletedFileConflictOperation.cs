/*
 * Resolves a conflict on a deleted file, named by its repository directory and relative path, and
 * returns Nothing or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IResolveDeletedFileConflictOperation : IVersionControlOperation
{
    public Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string relativeFilePath);
}
