/*
 * Parses or validates an extension directory's manifest, with each outcome wrapped in a Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Manifest;

public interface IManifestFileValidator
{
    Result<IExtensionManifest> TryParseManifest(string extensionDirectory);

    Result ValidateManifestFile(string extensionDirectory);
}
