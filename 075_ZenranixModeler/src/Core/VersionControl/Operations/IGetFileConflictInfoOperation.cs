/*
 * Registered operation that looks up the FileConflictInfo for a project file path.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations
{
    [RegisterAll]
    public interface IGetFileConflictInfoOperation : IVersionControlOperation
    {
        Result<FileConflictInfo> Execute(string projectFilePath);
    }
}
