/*
 * Immutable pairing of a version id with its framework version; get-only properties are set only
 * here.
 */
namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public class RelevantVersion
    {
        public RelevantVersion(string versionId, string frameworkVersion)
        {
            VersionId = versionId;
            FrameworkVersion = frameworkVersion;
        }

        public string VersionId { get; }

        public string FrameworkVersion { get; }
    }
}
