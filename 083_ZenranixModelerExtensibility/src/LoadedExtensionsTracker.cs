using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// This service keeps track of which extensions have been loaded. It does this by keeping a 'snapshot'
    /// of which extensions have been loaded before file synchronization starts, and it will compare the
    /// snapshot taken before file synchronization with the new set of loaded extensions after file synchronization.
    /// </summary>
    [Service]
    internal class LoadedExtensionsTracker : ILoadedExtensionsTracker
    {
        private readonly IEnumerable<IExtensionRegistry> _extensionRegistries;
        /// <summary>
        /// Snapshot of loaded extension keys per type, taken at the start of a sync.
        /// </summary>
        private readonly Dictionary<ExtensionType, List<string>> loadedExtensions;
        private readonly Dictionary<ExtensionType, IExtensionTypeProvider> typeProviders;

        public LoadedExtensionsTracker(IEnumerable<IExtensionRegistry> extensionRegistries,
            IEnumerable<IExtensionTypeProvider> extensionTypeProviders)
        {
            _extensionRegistries = extensionRegistries;
            this.loadedExtensions = new Dictionary<ExtensionType, List<string>>();
            this.typeProviders = extensionTypeProviders.ToDictionary(r => r.ExtensionType);
        }

        public void StartTrackingLoadedExtensions()
        {
            // Clearing drops types whose registries are no longer present from an earlier
            // snapshot.
            this.loadedExtensions.Clear();

            foreach (var registry in _extensionRegistries)
            {
                this.loadedExtensions[registry.ExtensionType] = registry.GetLoadedExtensions()
                    .Keys.Select(e => e.ExtensionKey).ToList();
            }
        }

        public void FinishTrackingLoadedExtensions()
        {
            foreach (var registry in _extensionRegistries)
            {
                // Throws if a registry has no type provider of the same ExtensionType.
                var extensionTypeProvider = typeProviders[registry.ExtensionType];

                var loadedExtensionKeys = registry.GetLoadedExtensions()
                    .Keys.Select(e => e.ExtensionKey).ToList();

                // Set comparison ignores order and duplicates; only adding or removing keys
                // triggers a notification. Throws if StartTrackingLoadedExtensions was not called
                // first for this type.
                if (new HashSet<string>(loadedExtensions[registry.ExtensionType]).SetEquals(loadedExtensionKeys) == false)
                {
                    extensionTypeProvider.NotifyLoadedExtensionsChanged();
                }
            }
        }
    }
}
