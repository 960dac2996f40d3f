/*
 * Describes merge-update state: project location, conflicted file paths and project-file conflict
 * flag, with setters and a method filling conflicts from a supplied callback.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl
{
    public interface IMergeUpdateState
    {
        string ProjectDirectory { get; }

        string ProjectFilePath { get; }

        List<string> ConflictedFilePaths { get; }

        bool IsProjectFileConflicted { get; }

        void SetRevision(Revision revision);

        void SetIsProjectFileConflicted(bool conflicted);

        /// <summary>
        /// Receives a callback rather than ready data, so the caller decides how the
        /// FileConflictInfo is retrieved.
        /// </summary>
        void DetermineConflictedFilePaths(Func<FileConflictInfo> retrieveFilePaths);
    }
}
