/*
 * Reconciles the extensions loaded from the app-level extensions folder with what is now on disk.
 * For each extension type provider it looks up the registry of the same type and unregisters that
 * registry's folder extensions whose key is gone from disk, deleting their status. It copies each
 * newly found extension into a fresh cache folder, registers the copies, reports analytics and
 * marks them enabled. After every type is handled, it hands the loaded C# extensions the project
 * model and web server, then lets the error handler report load issues.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Analytics;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Extensibility.Status;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    [Service]
    public class AppLevelDevExtensionLoader : IAppLevelDevExtensionLoader
    {
        private readonly IExtensionFinder _folderExtensionFinder;
        private readonly IExtensibilityUtils _extensibilityUtils;
        private readonly IExtensionManagementErrorHandler _extensionManagementErrorHandler;
        private readonly IExtensionStatusHandler _extensionStatusHandler;
        private readonly IExtensionLoadingAnalyticsManager _extensionLoadingAnalyticsManager;
        private readonly IEnumerable<IExtensionTypeProvider> _extensionTypeProviders;
        /// <summary>
        /// Keyed by each registry's ExtensionType; ToDictionary throws if two registries share a
        /// type.
        /// </summary>
        private readonly Dictionary<ExtensionType, IExtensionRegistry> registries;

        public AppLevelDevExtensionLoader(
            IExtensionFinder extensionFinder,
            IExtensibilityUtils extensibilityUtils,
            IExtensionManagementErrorHandler extensionManagementErrorHandler,
            IExtensionStatusHandler extensionStatusHandler,
            IExtensionLoadingAnalyticsManager extensionLoadingAnalyticsManager,
            IEnumerable<IExtensionTypeProvider> extensionTypeProviders,
            IEnumerable<IExtensionRegistry> extensionRegistries)
        {
            _folderExtensionFinder = extensionFinder;
            _extensibilityUtils = extensibilityUtils;
            _extensionManagementErrorHandler = extensionManagementErrorHandler;
            _extensionStatusHandler = extensionStatusHandler;
            _extensionLoadingAnalyticsManager = extensionLoadingAnalyticsManager;
            _extensionTypeProviders = extensionTypeProviders;
            registries = extensionRegistries.ToDictionary(r => r.ExtensionType);
        }

        public IReadOnlyList<ExtensionLoadInfo> LoadExtensions(IProject project, string extensionsRoot, LoadTrigger loadTrigger)
        {
            var result = new List<ExtensionLoadInfo>();

            // Each found entry pairs an extension (Item1) with its type (Item2); the list is built
            // once and then filtered per provider.
            var allExtensionsOnDisk = _folderExtensionFinder.FindExtensionsIn(extensionsRoot, ExtensionLifecycle.AppLevelFolder).ToList();

            foreach (var extensionTypeProvider in _extensionTypeProviders)
            {
                // Throws KeyNotFoundException if a provider's type has no matching registry.
                var registry = registries[extensionTypeProvider.ExtensionType];

                var loadedExtensions = registry.GetLoadedExtensions();
                // Example: loaded app-level keys {A, B} and disk keys {B, C} unload A, load C and
                // leave B registered as it is.
                var extensionsOnDisk = allExtensionsOnDisk
                    .Where(e => e.Item2 == extensionTypeProvider.ExtensionType)
                    .Select(e => e.Item1)
                    .ToList();

                // Unload removed extensions
                var extensionsToUnload = loadedExtensions.Where(x =>
                        x.Key.ExtensionLifecycle == ExtensionLifecycle.AppLevelFolder &&
                        extensionsOnDisk.All(c =>
                            c.ExtensionKey != x.Key.ExtensionKey))
                    .Select(x => (description: x.Value.Description.ExtensionIdentifier, id: x.Key))
                    .ToList();

                // Only entries with the AppLevelFolder lifecycle are candidates, so extensions of
                // other lifecycles in the same registry are kept.
                registry.UnregisterExtensions(extensionsToUnload.Select(e => e.id).ToList());

                foreach (var extension in extensionsToUnload)
                {
                    _extensionStatusHandler.Delete(project.FilePath, extension.description);
                }

                var extensionsToLoad = extensionsOnDisk.Where(x =>
                        !loadedExtensions.ContainsKey(new ExtensionIdentifier(ExtensionLifecycle.AppLevelFolder,
                            x.ExtensionKey)))
                    .ToList();

                var extensionLoadInfos = extensionsToLoad.Select(e =>
                {
                    var folderExtensionInfo = e.FolderLoadDescription;
                    // Registration uses this per-load copy under the cache directory, not the
                    // folder found under the extensions root.
                    var safeDir = _extensibilityUtils.CreateSafeToBlockExtensionDir(project, e.ExtensionDirectory);

                    return new ExtensionLoadInfo(new ExtensionIdentifier(ExtensionLifecycle.AppLevelFolder, e.ExtensionKey), safeDir, folderExtensionInfo, e.Manifest);
                }).ToList();

                // Each load info is registered as unloadable and in a shared context.
                var newlyLoadedExtensions = registry.RegisterExtensions(extensionLoadInfos, supportsUnloading: true, useSeparateContext: false).ToList();

                if (newlyLoadedExtensions.Count > 0)
                {
                    _extensionLoadingAnalyticsManager.SendEventsForDevExtensions(newlyLoadedExtensions,
                        extensionTypeProvider.ExtensionType, loadTrigger);
                }

                // Statuses are set for every load info handed to the registry, not only for those
                // in newlyLoadedExtensions.
                UpdateStatuses(extensionLoadInfos, project, extensionTypeProvider);

                // The returned list gathers only the newly loaded extensions across all types.
                result.AddRange(newlyLoadedExtensions);
            }

            // Runs once after all types, over every registry, so C# extensions loaded by other
            // means are handed on again as well.
            HandOnLoadedExtensions(project, registries.Values);

            _extensionManagementErrorHandler.HandleLoadIssues(ExtensionLifecycle.AppLevelFolder, project);

            return result;
        }

        /// <summary>
        /// The app's loaded UI extensions (from its folder and its add-on modules) get the app's model as their CurrentApp and
        /// their extension's web server, then are told they are loaded.
        /// </summary>
        internal static void HandOnLoadedExtensions(IProject project, IEnumerable<IExtensionRegistry> registries)
        {
            // Only CSharpExtensionRegistry instances and their CSharpExtensionInfo entries count;
            // each info can hold several extensions, which are flattened into one list.
            var extensions = registries.OfType<Registries.CSharpExtensionRegistry>()
                .SelectMany(registry => registry.GetLoadedExtensions().Values.OfType<Registries.CSharpExtensionInfo>()).SelectMany(info => info.Extensions).ToList();
            Model.ExtensionModel.HandTo(project, extensions);
            ExtensionWebServer.Serve(extensions);
            // Raised last, after the model and web server have been handed on.
            ExtensionWebServer.Raise<Zenranix.StudioPro.ExtensionsAPI.UI.Events.ExtensionLoaded>(extensions);
        }

        /// <summary>
        /// The provider turns the load infos into key/value pairs, and each pair is stored as an
        /// enabled status for the project.
        /// </summary>
        private void UpdateStatuses(List<ExtensionLoadInfo> extensionLoadInfos, IProject project,
            IExtensionTypeProvider extensionTypeProvider)
        {
            foreach (var extensionObject in extensionTypeProvider.GetPathsForHashing(extensionLoadInfos))
            {
                _extensionStatusHandler.SetExtensionStatus(project, extensionObject.Key, extensionObject.Value,
                    enabled: true);
            }
        }
    }
}
