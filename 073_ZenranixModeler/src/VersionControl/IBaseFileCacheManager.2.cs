using Zenranix.Common;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Keeps track of the revision of a ".mpr" file used during a three-way merge.
    /// </summary>
    public interface IBaseFileCacheManager
    {
        /// <summary>
        /// Refreshes the cached base revision; info may be null when no progress is reported.
        /// </summary>
        void EnsureUpToDate(string projectFilePath, [CanBeNull] IProgressInfo info);
        string GetBaseFilePath(string projectFilePath);
        /// <summary>
        /// Version of the modeler that saved the base file.
        /// </summary>
        string GetBaseModelerVersion(string projectFilePath);
    }
}
