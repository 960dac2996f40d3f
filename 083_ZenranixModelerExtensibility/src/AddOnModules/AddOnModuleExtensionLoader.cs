/*
 * Loads and unloads the extensions packaged inside add-on (protected) modules when the set of
 * those modules changes. LoadExtensions first finds and parses each module's manifest and drops
 * the modules that fail. Then, for each extension type provider, it unregisters the changed or
 * removed modules' extensions from the matching registry and registers the newly found ones there.
 * Afterwards it clears their stored statuses and reports any collected load issues. Load problems
 * are tracked through the error handler rather than thrown, and reported together at the end.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.Analytics;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Extensibility.Manifest;
using Zenranix.Modeler.Extensibility.Status;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    [Service]
    public class AddOnModuleExtensionLoader : IAddOnModuleExtensionLoader
    {
        public AddOnModuleExtensionLoader(
            IExtensionFinder extensionFinder,
            IExtensionManagementErrorHandler extensionManagementErrorHandler,
            IFileSystem fileSystem,
            IExtensibilityUtils extensibilityUtils,
            IExtensionStatusHandler extensionStatusHandler,
            IExtensionLoadingAnalyticsManager extensionLoadingAnalyticsManager,
            IEnumerable<IExtensionTypeProvider> extensionTypeProviders,
            IEnumerable<IExtensionRegistry> extensionRegistries
        )
        {
            this.extensionFinder = extensionFinder;
            this.extensionManagementErrorHandler = extensionManagementErrorHandler;
            this.fileSystem = fileSystem;
            this.extensibilityUtils = extensibilityUtils;
            this.extensionStatusHandler = extensionStatusHandler;
            this.extensionLoadingAnalyticsManager = extensionLoadingAnalyticsManager;
            this.extensionTypeProviders = extensionTypeProviders;
            // Registries are keyed by their ExtensionType, so two registries with the same type
            // make ToDictionary throw here, at construction.
            this.registries = extensionRegistries.ToDictionary(r => r.ExtensionType);
        }

        /// <summary>
        /// Returns only the extensions newly registered in this call, across all registries. The
        /// identifiers that were unregistered are not returned; they are used only to delete
        /// statuses.
        /// </summary>
        public IReadOnlyList<ExtensionLoadInfo> LoadExtensions(ProtectedModulesChange protectedModulesChange, LoadTrigger loadTrigger, IReadOnlyList<IProtectedModule> modulesToLoad)
        {
            List<ExtensionLoadInfo> loadedExtensions = new List<ExtensionLoadInfo>();
            List<ExtensionIdentifier> unloadedExtensions = new List<ExtensionIdentifier>();
            // The dev-load folder name is read once and reused for every module's path.
            var extensionsFolderName = extensibilityUtils.GetExtensionsDevLoadDirectory();
            // Every manifest is located and parsed before any registry is touched; a module whose
            // manifest is missing or invalid yields null and is dropped here.
            List<(ExtensionLoadInfo, ExtensionType)?> addOnExtensionInfos = modulesToLoad.Select(module => FindExtractedModuleExtension(protectedModulesChange.Project, module, extensionsFolderName)).Where(e => e.HasValue).ToList();

            foreach (IExtensionTypeProvider extensionTypeProvider in extensionTypeProviders)
            {
                // Each provider's ExtensionType must have a registry, or the indexer throws
                // KeyNotFoundException.
                IExtensionRegistry registry = registries[extensionTypeProvider.ExtensionType];
                // Unregistering comes before registering in the same registry, so a modified
                // module's old extension is removed before its new one is added.
                unloadedExtensions.AddRange(UnregisterExtensionsToUnload(protectedModulesChange, registry));

                // Each extension goes only to the registry of the type its manifest declared.
                var extensionsToLoadInThisRegistry = addOnExtensionInfos.Where(e => e.HasValue && e.Value.Item2 == extensionTypeProvider.ExtensionType).Select(e => e.Value.Item1).ToList();
                // The extensions are registered with supportsUnloading set, so a later change or
                // removal of their module can unregister them again.
                var newlyLoadedExtensions = registry.RegisterExtensions(extensionsToLoadInThisRegistry, supportsUnloading: true, useSeparateContext: true).ToList();

                // No analytics event is sent for a type that gained no extensions in this call.
                if (newlyLoadedExtensions.Count > 0)
                {
                    extensionLoadingAnalyticsManager.SendEventsForAddOnExtensions(modulesToLoad, newlyLoadedExtensions, extensionTypeProvider.ExtensionType, loadTrigger);
                }

                loadedExtensions.AddRange(newlyLoadedExtensions);
            }

            DeleteUnloadedExtensionStatuses(protectedModulesChange, unloadedExtensions); // if a protected module removed or its extension feature disabled, we need to clear the extension status, load errors
            AppLevelDevExtensionLoader.HandOnLoadedExtensions(protectedModulesChange.Project, registries.Values);
            // Issues tracked during manifest lookup are handled once, after every registry has
            // been processed.
            extensionManagementErrorHandler.HandleLoadIssues(ExtensionLifecycle.AppLevelProtectedModule, protectedModulesChange.Project);

            return loadedExtensions;
        }

        /// <summary>
        /// Deletes statuses for removed modules' extension keys even if nothing was unloaded for
        /// them. A key can appear twice when it is in both sources.
        /// </summary>
        private void DeleteUnloadedExtensionStatuses(ProtectedModulesChange protectedModulesChange, IEnumerable<ExtensionIdentifier> unloaded)
        {
            // Removed modules without an extension give a null key, which is filtered out.
            var removedModuleExtensionKeys = protectedModulesChange.RemovedModules.Select(module => module.Extension.ValueOrDefault().Item2).WhereNotNull(); // removedModule.Extension -> Item2 extension key
            var extensionKeys = unloaded.Select(e => e.ExtensionKey);
            string[] moduleExtensionIds = removedModuleExtensionKeys.Concat(extensionKeys).ToArray();
            extensionStatusHandler.Delete(protectedModulesChange.Project.FilePath, moduleExtensionIds);
        }

        /// <summary>
        /// Only extensions with the AppLevelProtectedModule lifecycle are considered. Folder-level
        /// and IDE-level extensions in the same registry stay loaded.
        /// </summary>
        private static IEnumerable<ExtensionIdentifier> UnregisterExtensionsToUnload(ProtectedModulesChange change, IExtensionRegistry extensionRegistry)
        {
            var loadedExtensions = extensionRegistry.GetLoadedExtensions();

            var modulesToUnload = change.ModifiedModules.Concat(change.RemovedModules);
            // The trailing slash stops prefix collisions. For example, package "Sales.mpk" matches
            // the key "Sales.mpk/charts" but not "Sales.mpkx/charts".
            var extensionToUnload = loadedExtensions.Keys.Where(extensionIdentifier => extensionIdentifier.ExtensionLifecycle == ExtensionLifecycle.AppLevelProtectedModule
                                                                                       && modulesToUnload.Any(moduleName => extensionIdentifier.ExtensionKey.StartsWith($"{moduleName.PackageFileName}/"))).ToList();
            // The identifier list is complete before unregistering starts, so exactly these
            // identifiers are both unregistered and returned.
            extensionRegistry.UnregisterExtensions(extensionToUnload);

            return extensionToUnload;
        }

        /// <summary>
        /// Returns null after tracking an issue when the manifest is missing or fails to parse.
        /// Otherwise it returns the load info paired with the manifest's extension type.
        /// </summary>
        private (ExtensionLoadInfo, ExtensionType)? FindExtractedModuleExtension(IProject project, IProtectedModule protectedModule, string extensionFolderName)
        {
            string folderName = protectedModule.Extension.Value.Item1;
            string extensionKey = protectedModule.Extension.Value.Item2;
            var extensionIdentifier = new ExtensionIdentifier(ExtensionLifecycle.AppLevelProtectedModule, extensionKey);

            var extensionDescription = new ProtectedModuleExtensionDescription(protectedModule);
            // The module directory is resolved against its container, then the dev-load folder and
            // the extension's own folder are appended. For example: <module dir>/<dev
            // folder>/charts/manifest.json.
            string absolutePath = Path.Combine(ProjectUtil.ToAbsolutePath(protectedModule.Container, Locations.GetProtectedModuleDirectory(protectedModule)), extensionFolderName, folderName);
            var manifestPath = Path.Combine(absolutePath, "manifest.json");

            // Existence is checked before parsing so that a missing manifest gets its own message
            // naming the folder and the package.
            if (!fileSystem.FileExists(manifestPath))
            {
                extensionManagementErrorHandler.TrackLoadIssue(ExtensionLifecycle.AppLevelProtectedModule, new ExtensionLoadIssue($"The manifest file for extension '{folderName}' in add-on module '{protectedModule.PackageFileName}' was not found.", extensionDescription));
                return null;
            }

            var manifestResult = extensionFinder.TryParseManifest(absolutePath, extensionDescription);
            if (manifestResult.IsError(out var parseLoadIssue))
            {
                extensionManagementErrorHandler.TrackLoadIssue(ExtensionLifecycle.AppLevelProtectedModule, parseLoadIssue);
                return null;
            }

            // The load info uses the directory returned here, not absolutePath itself.
            var safeDir = extensibilityUtils.CreateSafeToBlockExtensionDir(project, absolutePath);

            return (new ExtensionLoadInfo(extensionIdentifier, safeDir, extensionDescription, manifestResult.OkValue), manifestResult.OkValue.ExtensionType);
        }

        private readonly Dictionary<ExtensionType, IExtensionRegistry> registries;

        private IExtensionFinder extensionFinder;
        private IExtensionManagementErrorHandler extensionManagementErrorHandler;
        private IFileSystem fileSystem;
        private IExtensibilityUtils extensibilityUtils;
        private IExtensionStatusHandler extensionStatusHandler;
        private IExtensionLoadingAnalyticsManager extensionLoadingAnalyticsManager;
        /// <summary>
        /// The order of the providers sets the order in which registries are processed and the
        /// order of the returned list.
        /// </summary>
        private IEnumerable<IExtensionTypeProvider> extensionTypeProviders;
    }
}
