/*
 * Names two manifest parse failures: wrong extension type or invalid manifest.
 */
namespace Zenranix.Modeler.Extensibility.Manifest;

public enum ParseResult
{
    WrongExtensionType,
    InvalidManifest
}
