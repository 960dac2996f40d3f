/*
 * Whether the project file is conflicted, and which file paths are.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Api
{
    public interface IConflictState
    {
        bool IsProjectFileConflicted { get; }

        IList<string> ConflictedFilePaths { get; }
    }
}
