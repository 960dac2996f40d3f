/*
 * A settable record of an app's name, its download, app, version and package identifiers, its type
 * and framework version, a file path and file name, a module name, and several flags. It has no
 * behavior of its own.
 */
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStoreConnector
{
    public class HandlerInfo
    {
        public string Name { get; set; }
        public string DownloadId { get; set; }
        public string AppId { get; set; }
        public string VersionId { get; set; }
        public string Version { get; set; }
        public string PackageId { get; set; }
        public AppType Type { get; set; }
        public string FrameworkVersion { get; set; }
        public string FilePath { get; set; }
        public string AppFileName { get; set; }
        /// <summary>
        /// The flags default to false and the strings to null until they are set.
        /// </summary>
        public bool PreserveFile { get; set; }
        public bool SkipConfirm { get; set; }
        public bool NewModule { get; set; }
        public string ModuleToReplaceName { get; set; }
    }
}
