/*
 * Resolves a conflict on a deleted file, identified by a path relative to the repository
 * directory, and returns success or an error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitResolveDeletedFileConflictAction
    {
        Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string relativeFilePath);
    }
}
