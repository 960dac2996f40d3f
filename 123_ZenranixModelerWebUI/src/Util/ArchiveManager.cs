using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Util
{
    /// <summary>
    /// Unzips widget and tool archives and gzips bundles, by way of FileUtil.
    /// </summary>
    [Service]
    internal sealed class ArchiveManager : IArchiveManager
    {
        public void Unzip(string sourceFile, string destinationDir, Func<string, string> pathMap = null)
        {
            FileUtil.Unzip(sourceFile, destinationDir, pathMap);
        }

        public void Gzip(string sourceFile, string destinationFile)
        {
            FileUtil.Gzip(sourceFile, destinationFile);
        }
    }
}
