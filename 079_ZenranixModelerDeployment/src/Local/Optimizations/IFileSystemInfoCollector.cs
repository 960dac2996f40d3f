using System.Collections.Generic;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    /// <summary>
    /// Abstraction for <see cref="FileSystemInfoCollector"/> to make it testable.
    /// </summary>
    public interface IFileSystemInfoCollector
    {
        /// <summary>
        /// Collects the information about all files in the project
        /// directory. The information contains: full path, file name,
        /// length, and last modification time.
        /// </summary>
        IList<FileSystemSnapshotInfo> GetFileSystemInfos(string path);
    }
}
