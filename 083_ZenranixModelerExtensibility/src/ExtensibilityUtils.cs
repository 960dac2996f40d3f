/*
 * Builds the cache and dev-load paths for a project's extensions, copies an extension folder into
 * the cache before it is loaded, and checks extension names.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    [Service]
    public class ExtensibilityUtils : IExtensibilityUtils
    {
        /// <summary>
        /// Anchored and non-empty, so "my-ext_1" passes while "my ext", "ext.v2" and "" fail.
        /// </summary>
        private static readonly Regex regex = new("^[a-zA-Z0-9_-]+$");

        internal static readonly string EXTENSIONS_CACHE_FOLDER = "extensions-cache";

        private readonly IFileSystem _fileSystem;

        public const string MANIFEST_FILE_NAME = "manifest.json";

        public ExtensibilityUtils(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string CreateSafeToBlockExtensionDir(IProject project, string extensionDirectory)
        {
            // A new GUID-named subfolder per call means repeated copies of the same extension get
            // separate folders.
            var safeExtensionDir = Path.Combine(GetExtensionCacheLoadDirectory(project), Guid.NewGuid().ToString());
            _fileSystem.CopyDirectory(extensionDirectory, safeExtensionDir, null);
            return safeExtensionDir;
        }

        public string GetExtensionCacheLoadDirectory(IProject project)
        {
            // Example: ProjectDir "C:\p" gives "C:\p\.zenranix-cache\extensions-cache".
            return Path.Combine(project.ProjectDir, ".zenranix-cache", EXTENSIONS_CACHE_FOLDER);
        }

        public string GetExtensionsDevLoadDirectory()
        {
            // Hardcoded (for now), but could become configurable later
            return "extensions";
        }

        /// <summary>
        /// Regex.IsMatch throws ArgumentNullException on a null name rather than returning a
        /// failure.
        /// </summary>
        public Result ValidateExtensionName(string extensionName)
        {
            if (!regex.IsMatch(extensionName))
            {
                return Result.Failure($"The extension name '{extensionName}' is not valid. Names should only contain letters, digits, dashes and underscores.");
            }

            return Result.Success();
        }
    }
}
