using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Manifest;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// What a registry needs to load one extension: its identifier, the (cache) directory it is loaded
    /// from, its description and its parsed manifest.
    /// </summary>
    public sealed record ExtensionLoadInfo(
        ExtensionIdentifier ExtensionIdentifier,
        string ExtensionDirectory,
        IExtensionDescription Description,
        IExtensionManifest Manifest)
    {
        public string ExtensionName => Description.ExtensionName;
    }
}
