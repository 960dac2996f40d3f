/*
 * One published version of an app, set entirely through the constructor and read-only after that.
 * Two parameters map to differently named properties: version fills Version and releaseNotes fills
 * Notes. No argument is validated, so nulls pass through unchanged.
 */
using System;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public class MxVersion
    {
        /// <summary>
        /// The assignments run in a different order from the parameters, which has no effect
        /// because each one only stores its value.
        /// </summary>
        public MxVersion(string appId, string versionId, string name, string version, string releaseNotes, DateTime publishDate, string frameworkVersion,
            string sourceFileName, string logoUrl, AppType type)
        {
            AppId = appId;
            VersionId = versionId;
            Name = name;
            PublishDate = publishDate;
            Version = version;
            Notes = releaseNotes;
            FrameworkVersion = frameworkVersion;
            SourceFileName = sourceFileName;
            LogoUrl = logoUrl;
            Type = type;
        }

        public string AppId { get; private set; }

        public string VersionId { get; private set; }

        public string Name { get; private set; }

        public DateTime PublishDate { get; private set; }

        public string Version { get; private set; }

        public string Notes { get; private set; }

        public string FrameworkVersion { get; private set; }

        public string SourceFileName { get; private set; }

        public string LogoUrl { get; private set; }

        public AppType Type { get; private set; }
    }
}
