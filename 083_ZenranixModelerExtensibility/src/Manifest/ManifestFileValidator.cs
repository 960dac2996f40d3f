/*
 * Checks an extension directory's manifest by first requiring manifest.json to exist and then
 * offering the directory to each registered manifest parser in turn until one claims it.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using ResultOkErrorUtil = Zenranix.Modeler.Utility.ResultOkErrorUtil;

namespace Zenranix.Modeler.Extensibility.Manifest
{
    [Service]
    public class ManifestFileValidator : IManifestFileValidator
    {
        private IEnumerable<IManifestParser> _manifestParsers;
        private readonly IFileSystem fileSystem;

        public ManifestFileValidator(IFileSystem fileSystem, IEnumerable<IManifestParser> parsers)
        {
            _manifestParsers = parsers;
            this.fileSystem = fileSystem;
        }

        public Result ValidateManifestFile(string extensionDirectory)
        {
            var path = Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME);
            // Only the file's presence is checked here; parsers receive the directory, not this
            // path.
            if (!fileSystem.FileExists(path))
            {
                return Result.Failure($"The manifest file '{ExtensibilityUtils.MANIFEST_FILE_NAME}' was not found in directory '{extensionDirectory}'.");
            }

            var result = TryParseManifest(extensionDirectory);

            if (result.Failed)
            {
                // The parse failure message is carried into a plain Result.
                return Result.Failure(result.ErrorMessage);
            }

            return Result.Success();
        }

        /// <summary>
        /// A parser error other than InvalidManifest means the parser does not handle this
        /// extension and the next one is tried. InvalidManifest stops the loop with that parser's
        /// message, and the first success is returned. With no parsers, or none claiming it, the
        /// type is reported as not recognized.
        /// </summary>
        public Result<IExtensionManifest> TryParseManifest(string extensionDirectory)
        {
            foreach (var parser in _manifestParsers)
            {
                var parseResult = parser.TryParse(extensionDirectory);
                if (ResultOkErrorUtil.IsError(parseResult, out var error))
                {
                    if (error.ParseResult != ParseResult.InvalidManifest)
                    {
                        continue;
                    }

                    return Result.Failure<IExtensionManifest>(error.ErrorMessage.NotI18n());
                }

                return Result.Success(parseResult.OkValue);
            }
            return Result.Failure<IExtensionManifest>(("Unable to parse manifest located at '" + extensionDirectory + "'. The type of the extension was not recognized.").NotI18n());
        }
    }
}
