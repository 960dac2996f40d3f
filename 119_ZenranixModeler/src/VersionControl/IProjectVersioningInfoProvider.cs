/*
 * Reads versioning information for a path and returns it in a Result that may carry an error.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [RegisterAll]
    internal interface IProjectVersioningInfoProvider
    {
        Result<ProjectVersioningInfo> TryGetInfo(string path);
    }
}
