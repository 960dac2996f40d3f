/*
 * Immutable holder that pairs the base and head file paths of a conflicted file with its
 * ConflictType (None, Update or Merge), as returned by IGetFileConflictInfoOperation for a project
 * file path.
 */
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.Core.VersionControl
{
    public sealed class FileConflictInfo
    {
        public FileConflictInfo(
            string baseFilePath,
            string headFilePath,
            ConflictType conflictType)
        {
            BaseFilePath = baseFilePath;
            HeadFilePath = headFilePath;
            ConflictType = conflictType;
        }

        public string BaseFilePath { get; }
        public string HeadFilePath { get; }
        public ConflictType ConflictType { get; }
    }
}
