/*
 * Implements IConflictState from a flag for the project file and a list of conflicted file paths.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl
{
    /// <summary>
    /// Conflict state without file streams
    /// </summary>
    public class RepositoryConflictState : IConflictState
    {
        public RepositoryConflictState(
            bool isProjectFileConflicted,
            IList<string> conflictedFilePaths)
        {
            IsProjectFileConflicted = isProjectFileConflicted;
            // The list is stored by reference, not copied, so any later edits the caller makes to
            // it show through ConflictedFilePaths.
            ConflictedFilePaths = conflictedFilePaths;
        }

        public bool IsProjectFileConflicted { get; }

        public IList<string> ConflictedFilePaths { get; }
    }
}
