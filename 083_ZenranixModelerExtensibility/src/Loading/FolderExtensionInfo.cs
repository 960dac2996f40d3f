/*
 * Immutable record holding a folder-loaded extension's name, directory, change key, manifest and
 * load description.
 */
using Zenranix.Modeler.Extensibility.Manifest;

namespace Zenranix.Modeler.Extensibility.Loading;

using Zenranix.Modeler.Extensibility.ExtensionDescriptions;

public record FolderExtensionInfo(
    string ExtensionName,
    string ExtensionDirectory,
    string ChangeKey,
    IExtensionManifest Manifest,
    FolderExtensionDescription FolderLoadDescription)
{
    /// <summary>
    /// Joins directory and change key, e.g. "ext/a" and "7" give "ext/a+7"; a new change key gives
    /// a new key.
    /// </summary>
    public string ExtensionKey => this.ExtensionDirectory + "+" + this.ChangeKey;
}
