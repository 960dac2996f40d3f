using System.Collections.Generic;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI;

namespace Zenranix.Modeler.Extensibility.Registries
{
    /// <summary>
    /// The loaded .NET extensions, for the IDE's places that host what they export.
    /// </summary>
    public static class LoadedExtensions
    {
        public static IEnumerable<CSharpExtensionInfo> Of(IEnumerable<IExtensionRegistry> registries) =>
            registries.OfType<CSharpExtensionRegistry>().SelectMany(registry => registry.GetLoadedExtensions().Values.OfType<CSharpExtensionInfo>());

        /// <summary>
        /// The loaded extensions' exports of one kind (e.g. AddDocumentMenuExtension).
        /// </summary>
        public static IEnumerable<TKind> OfKind<TKind>(IEnumerable<IExtensionRegistry> registries) where TKind : ExtensionBase =>
            Of(registries).SelectMany(info => info.Extensions).OfType<TKind>();
    }
}
