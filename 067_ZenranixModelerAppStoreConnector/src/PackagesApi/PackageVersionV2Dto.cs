/*
 * Shape of the second-version package version response: a nested version with its uuid and name.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class PackageVersionV2Dto
    {
        [UsedImplicitly]
        public VersionDto Version { get; set; }
    }

    public class VersionDto
    {
        [UsedImplicitly]
        public string VersionUUID { get; set; }
        [UsedImplicitly]
        public string Name { get; set; }
    }
}
