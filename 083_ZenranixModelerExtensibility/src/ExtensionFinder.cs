using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Extensibility.Manifest;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Finds the extension folders (each a folder of the extensions root that holds a manifest.json)
    /// and reads their manifests with the manifest parser of the extension type the manifest declares.
    /// </summary>
    [Service]
    internal class ExtensionFinder : IExtensionFinder
    {
        private readonly IFileSystem fileSystem;
        private readonly IEnumerable<IManifestParser> manifestParsers;
        private readonly IExtensionManagementErrorHandler extensionManagementErrorHandler;

        public ExtensionFinder(IFileSystem fileSystem, IEnumerable<IManifestParser> manifestParsers,
            IExtensionManagementErrorHandler extensionManagementErrorHandler)
        {
            this.fileSystem = fileSystem;
            this.manifestParsers = manifestParsers;
            this.extensionManagementErrorHandler = extensionManagementErrorHandler;
        }

        /// <summary>
        /// Folders without a manifest are no extensions and are skipped; a manifest that can't be read
        /// is tracked as a load issue of that lifecycle. The change key is the folder's last write
        /// time, so a folder whose files were replaced gets a new key.
        /// </summary>
        public IReadOnlyList<(FolderExtensionInfo, ExtensionType)> FindExtensionsIn(string extensionsRoot, ExtensionLifecycle extensionLifecycle)
        {
            var result = new List<(FolderExtensionInfo, ExtensionType)>();
            if (string.IsNullOrEmpty(extensionsRoot) || !fileSystem.DirectoryExists(extensionsRoot))
            {
                return result;
            }

            foreach (var extensionDirectory in fileSystem.GetDirectories(extensionsRoot).OrderBy(d => d))
            {
                if (!fileSystem.FileExists(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME)))
                {
                    continue;
                }

                var extensionName = Path.GetFileName(extensionDirectory);
                var description = new FolderExtensionDescription(extensionName, extensionName, extensionDirectory, null, extensionLifecycle);
                var manifestResult = TryParseManifest(extensionDirectory, description);
                if (manifestResult.IsError(out var loadIssue))
                {
                    extensionManagementErrorHandler.TrackLoadIssue(extensionLifecycle, loadIssue);
                    continue;
                }

                var changeKey = fileSystem.GetLastWriteTimeUtc(extensionDirectory).Ticks.ToString();
                var manifest = manifestResult.OkValue;
                result.Add((new FolderExtensionInfo(extensionName, extensionDirectory, changeKey, manifest, description), manifest.ExtensionType));
            }

            return result;
        }

        /// <summary>
        /// Asks each parser in turn; a parser for another extension type passes, the first one that
        /// reads the manifest gives it, and the first one that finds it malformed gives the issue.
        /// </summary>
        public Result<IExtensionManifest, ExtensionLoadIssue> TryParseManifest(string extensionDirectory, IExtensionDescription extensionDescription)
        {
            foreach (var manifestParser in manifestParsers)
            {
                var parseResult = manifestParser.TryParse(extensionDirectory);
                if (parseResult.IsError(out var parseError))
                {
                    if (parseError.ParseResult == ParseResult.WrongExtensionType)
                    {
                        continue;
                    }

                    return NewResult.Error(new ExtensionLoadIssue($"The manifest is not valid: {parseError.ErrorMessage}", extensionDescription));
                }

                return NewResult.Ok(parseResult.OkValue);
            }

            return NewResult.Error(new ExtensionLoadIssue("The manifest does not declare an extension type that can be loaded.", extensionDescription));
        }
    }
}
