/*
 * Represents a parsed extension manifest, exposing only its extension type.
 */
namespace Zenranix.Modeler.Extensibility.Manifest;

public interface IExtensionManifest
{
    ExtensionType ExtensionType { get; }
}
