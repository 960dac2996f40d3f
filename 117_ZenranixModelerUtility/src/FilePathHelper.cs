using System;
using System.IO;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Tells files apart by their extension, in any case: "App.MPR" has the extension "mpr".
    /// </summary>
    public static class FilePathHelper
    {
        private const string PackageFileExtension = "mpk";

        /// <summary>
        /// Whether the path ends in the given extension, which is given with or without its dot.
        /// </summary>
        public static bool HasExtension(string path, string extension)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            return string.Equals(Path.GetExtension(path).TrimStart('.'), extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the path is an app package (.mpk), which is imported rather than opened.
        /// </summary>
        public static bool IsMpkFile(string path) => HasExtension(path, PackageFileExtension);
    }
}
