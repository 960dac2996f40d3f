using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// One implementation per extension type; the loader indexes them by ExtensionType.
    /// </summary>
    [RegisterAll]
    public interface IExtensionRegistry
    {
        /// <summary>
        /// Must be unique across registries, since the loader builds a dictionary keyed on it.
        /// </summary>
        ExtensionType ExtensionType { get; }

        /// <summary>
        ///   Return all the loaded extensions currently present in the registry.
        /// </summary>
        Dictionary<ExtensionIdentifier, IExtensionInfo> GetLoadedExtensions();

         /// <summary>
        ///   Unregister all extensions with lifecycle AppLevelFolder, and keep the ones with ExtensionLifecycle boundto IDE
        /// </summary>
        void UnregisterAllProjectExtensions();

        /// <summary>
        ///   Create extension context(s) seprated from project, using that context, create instance of extension and register it in extension registry
        /// </summary>
        /// <param name="extensionsToLoad">Extensions to be loaded and registered</param>
        /// <param name="supportsUnloading">Unloading support for the context</param>
        /// <param name="useSeparateContext">Use a different context from others if project/ide extension contexts are already used</param>
        IReadOnlyList<ExtensionLoadInfo> RegisterExtensions(IReadOnlyList<ExtensionLoadInfo> extensionsToLoad, bool supportsUnloading, bool useSeparateContext);

        /// <summary>
        ///   Unregister extensions from registry based on their identifier (name) and lifecycle
        /// </summary>
        void UnregisterExtensions(IReadOnlyList<ExtensionIdentifier> extensionKeysToUnload);
    }
}
