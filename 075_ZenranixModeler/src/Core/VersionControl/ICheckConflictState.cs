/*
 * Shared state for a conflict check. It exposes the project locations and the conflicted paths,
 * and records the revision, the project-file conflict flag and the conflict details through
 * setters.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.VersionControl
{
    public interface ICheckConflictState
    {
        string ProjectDirectory { get; }
        string ProjectFilePath { get; }
        List<string> ConflictedFilePaths { get; }

        void SetRevision(Revision revision);
        void SetIsProjectFileConflicted(bool conflicted);
        void SetConflictedFilePaths(FileConflictInfo fileConflictInfo);
        bool IsProjectFileConflicted { get; }
    }
}
