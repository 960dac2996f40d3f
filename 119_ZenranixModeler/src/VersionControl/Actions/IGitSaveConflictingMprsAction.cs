/*
 * Saves conflicted MPR files from a repository. It works either from a project file path and
 * project directory or from an existing conflict-check state, and both forms return Nothing or a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.Logging;
using Zenranix.Modeler.Core.VersionControl;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitSaveConflictingMprsAction
    {
        Result<Nothing, VersionControlError> Execute(IRepository repository, string projectFilePath,
                                                     string projectDirectory);

        Result<Nothing, VersionControlError> SaveConflictedMprFiles(IRepository repository, ICheckConflictState state);
    }
}
