using System.Diagnostics;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Reads the file version from the version resource of the file, as Windows shows it.
    /// </summary>
    [Service]
    public class FileVersionProvider : IFileVersionProvider
    {
        /// <summary>
        /// A missing file has no version: null.
        /// </summary>
        public string GetFileVersion(string filePath)
        {
            return File.Exists(filePath) ? FileVersionInfo.GetVersionInfo(filePath).FileVersion : null;
        }
    }
}
