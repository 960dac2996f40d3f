/*
 * Restores a whole project from version control or from a backup, returning Nothing on success or
 * a version control error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Api.RestoreProject {
    public enum ProjectRestoreSource {
        VersionControl,
        Backup
    }

    public interface IProjectRestorer {
        Result<Nothing, VersionControlError> RestoreFullProject(string projectFilePath, ProjectRestoreSource restoringSource);
    }
}
