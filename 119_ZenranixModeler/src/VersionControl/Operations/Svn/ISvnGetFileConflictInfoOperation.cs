using Zenranix.Modeler.Core.VersionControl.Operations;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    /// <summary>
    /// The Subversion operation that reads the conflict info of a file; the other Subversion operations take it
    /// directly, while VersionControlManager finds it as IGetFileConflictInfoOperation.
    /// </summary>
    internal interface ISvnGetFileConflictInfoOperation : IGetFileConflictInfoOperation
    {
    }
}
