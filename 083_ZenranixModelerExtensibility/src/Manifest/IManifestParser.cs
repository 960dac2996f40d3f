/*
 * A parser names its extension type and parses a directory's manifest, or fails with a ParseError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Manifest
{
    [RegisterAll]
    public interface IManifestParser
    {
        ExtensionType ExtensionType { get; }
        Zenranix.Modeler.Utility.Result<IExtensionManifest, ParseError> TryParse(string extensionDirectory);
    }
}
