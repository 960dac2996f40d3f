/*
 * Tries to read versioning info for a path, returning it in a Result.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    [RegisterAll]
    public interface IProjectVersioningInfoProvider
    {
        Result<ProjectVersioningInfo> TryGetInfo(string path);
    }
}
