/*
 * Declares keeping the base file cache for a project file up to date, with optional progress, and
 * looking up the base file path and its modeler version.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl;

public interface IBaseFileCacheManager
{
    void EnsureUpToDate(string projectFilePath, [CanBeNull] IProgressInfo info);
    string GetBaseFilePath(string projectFilePath);
    string GetBaseModelerVersion(string projectFilePath);
}
