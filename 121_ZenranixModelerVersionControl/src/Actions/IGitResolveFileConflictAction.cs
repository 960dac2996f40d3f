/*
 * Resolves a file conflict at a repository-relative path, using a resolution given as a string. It
 * returns an empty success or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitResolveFileConflictAction
    {
        Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string fileConflictResolution, string relativeFilePath);
    }
}
