/*
 * Immutable description of one published app version: app and version ids, name, version text,
 * release notes, publish date, framework version, source file name, logo URL and kind.
 */
using System;

namespace Zenranix.Modeler.WindowsShell
{
    public class MxVersion
    {
        /// <summary>
        /// The releaseNotes argument is stored as Notes. name comes before version in the argument
        /// list, and both are strings, so swapping them still compiles.
        /// </summary>
        public MxVersion(string appId, string versionId, string name, string version, string releaseNotes, DateTime publishDate, string frameworkVersion, string sourceFileName, string logoUrl, AppType type)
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
