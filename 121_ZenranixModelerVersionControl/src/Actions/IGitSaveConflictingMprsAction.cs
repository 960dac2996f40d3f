/*
 * Saves conflicting versions of a project file, either from its path, which yields the
 * merge-specific file paths, or from a conflict state. overwriteIfExist defaults to false in both
 * methods.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitSaveConflictingMprsAction
    {
        Result<MergeSpecificFilePaths, VersionControlError> Execute(string projectFilePath, bool overwriteIfExist = false);

        Result<Nothing, VersionControlError> SaveConflictingMprFiles(ICheckConflictState state, bool overwriteIfExist = false);
    }
}
