/*
 * Shared base of the extension registries. It keeps one loaded extension per ExtensionIdentifier
 * and leaves the actual loading and unloading to the subclass's Load and Unload.
 * RegisterExtensions skips identifiers it already holds, reports load failures to the error
 * handler and carries on with the rest. UnregisterExtensions removes only extensions that support
 * unloading. Each call raises LoadedExtensionsChanged at most once, and only when something
 * changed. LoadedExtensionInfo is the record kept for each extension, copied from its
 * ExtensionLoadInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Loading;

namespace Zenranix.Modeler.Extensibility.Registries
{
    /// <summary>
    /// What the registries share: the extensions loaded per identifier, registration that reports an
    /// extension that can't be loaded through the error handler (and leaves it out), and
    /// unregistration that keeps an extension that can't be unloaded until the IDE restarts.
    /// </summary>
    public abstract class ExtensionRegistryBase<TExtensionInfo> : IExtensionRegistry where TExtensionInfo : LoadedExtensionInfo
    {
        private readonly IExtensionManagementErrorHandler extensionManagementErrorHandler;
        /// <summary>
        /// Holds one entry per identifier; registering the same identifier again is ignored until
        /// it has been unregistered.
        /// </summary>
        private readonly Dictionary<ExtensionIdentifier, TExtensionInfo> loadedExtensions = new Dictionary<ExtensionIdentifier, TExtensionInfo>();

        protected ExtensionRegistryBase(IExtensionManagementErrorHandler extensionManagementErrorHandler)
        {
            this.extensionManagementErrorHandler = extensionManagementErrorHandler;
        }

        public abstract ExtensionType ExtensionType { get; }

        /// <summary>
        /// Raised after extensions were loaded or unloaded, so what the IDE shows of them is read again.
        /// </summary>
        public event Action LoadedExtensionsChanged;

        /// <summary>
        /// A live view over the stored infos for subclasses; it reflects later registrations and
        /// removals.
        /// </summary>
        protected IEnumerable<TExtensionInfo> LoadedExtensions => loadedExtensions.Values;

        public Dictionary<ExtensionIdentifier, IExtensionInfo> GetLoadedExtensions()
        {
            // Each call builds a new dictionary, so callers can change it without affecting the
            // registry; the info objects inside it are the registry's own.
            return loadedExtensions.ToDictionary(e => e.Key, e => (IExtensionInfo)e.Value);
        }

        public void UnregisterAllProjectExtensions()
        {
            // IDE-level extensions stay loaded and every other lifecycle is unloaded. ToList takes
            // a snapshot first because UnregisterExtensions removes entries from the dictionary
            // whose keys are being read.
            UnregisterExtensions(loadedExtensions.Keys.Where(identifier => identifier.ExtensionLifecycle != ExtensionLifecycle.IdeLevel).ToList());
        }

        public IReadOnlyList<ExtensionLoadInfo> RegisterExtensions(IReadOnlyList<ExtensionLoadInfo> extensionsToLoad, bool supportsUnloading, bool useSeparateContext)
        {
            var registered = new List<ExtensionLoadInfo>();
            foreach (var extensionLoadInfo in extensionsToLoad)
            {
                // An identifier that is already loaded is left alone and is not included in the
                // returned list.
                if (loadedExtensions.ContainsKey(extensionLoadInfo.ExtensionIdentifier))
                {
                    continue;
                }

                try
                {
                    // The entry is stored only after Load returns, so a Load that throws leaves
                    // nothing registered for that identifier.
                    loadedExtensions[extensionLoadInfo.ExtensionIdentifier] = Load(extensionLoadInfo, supportsUnloading, useSeparateContext);
                    registered.Add(extensionLoadInfo);
                }
                catch (Exception ex)
                {
                    // Every exception is caught, so one failing extension doesn't stop the rest of
                    // the batch. The issue is tracked under that extension's lifecycle with the
                    // exception's message.
                    extensionManagementErrorHandler.TrackLoadIssue(extensionLoadInfo.ExtensionIdentifier.ExtensionLifecycle,
                        new ExtensionLoadIssue($"The extension could not be loaded: {ex.Message}", extensionLoadInfo.Description));
                }
            }

            // The event is raised once for the whole batch, not once per extension.
            if (registered.Count > 0)
            {
                LoadedExtensionsChanged?.Invoke();
            }

            // Holds only the extensions newly loaded by this call, in input order.
            return registered;
        }

        /// <summary>
        /// An extension that was not loaded can't be unloaded: its key is reported through the error
        /// handler.
        /// </summary>
        public void UnregisterExtensions(IReadOnlyList<ExtensionIdentifier> extensionKeysToUnload)
        {
            var notLoaded = new List<string>();
            var unloaded = false;
            foreach (var identifier in extensionKeysToUnload)
            {
                // Identifiers that are not loaded are collected and reported together in a single
                // error after the loop.
                if (!loadedExtensions.TryGetValue(identifier, out var extension))
                {
                    notLoaded.Add(identifier.ExtensionKey);
                    continue;
                }

                // An extension that can't be unloaded stays registered without any report; it
                // remains until the IDE restarts.
                if (!extension.SupportsUnloading)
                {
                    continue;
                }

                // The entry is removed before Unload runs. If Unload throws, the exception leaves
                // the loop, so later identifiers, the event and the not-loaded report are all
                // skipped.
                loadedExtensions.Remove(identifier);
                Unload(extension);
                unloaded = true;
            }

            if (unloaded)
            {
                LoadedExtensionsChanged?.Invoke();
            }

            if (notLoaded.Count > 0)
            {
                extensionManagementErrorHandler.HandleError(new ExtensionUnloadError(notLoaded.ToArray()));
            }
        }

        /// <summary>
        /// Loads one extension; throws when it can't be loaded.
        /// </summary>
        protected abstract TExtensionInfo Load(ExtensionLoadInfo extensionLoadInfo, bool supportsUnloading, bool useSeparateContext);

        protected abstract void Unload(TExtensionInfo extension);
    }

    /// <summary>
    /// A loaded extension as the registries keep it.
    /// </summary>
    public class LoadedExtensionInfo : IExtensionInfo
    {
        public LoadedExtensionInfo(ExtensionLoadInfo extensionLoadInfo, bool supportsUnloading)
        {
            Name = extensionLoadInfo.ExtensionName;
            Directory = extensionLoadInfo.ExtensionDirectory;
            Description = extensionLoadInfo.Description;
            SupportsUnloading = supportsUnloading;
            Identifier = extensionLoadInfo.ExtensionIdentifier;
            Manifest = extensionLoadInfo.Manifest;
        }

        /// <summary>
        /// A new value is generated each time the info is created, so loading the same extension
        /// again gives it a different id.
        /// </summary>
        public Guid UniqueID { get; } = Guid.NewGuid();
        /// <summary>
        /// For example, lifecycle IdeLevel and key "myext" give "IdeLevel/myext".
        /// </summary>
        public string UniqueName => Identifier.ExtensionLifecycle + "/" + Identifier.ExtensionKey;
        public string Name { get; }
        public string Directory { get; }
        public IExtensionDescription Description { get; }
        public bool SupportsUnloading { get; }
        public ExtensionIdentifier Identifier { get; }
        public Manifest.IExtensionManifest Manifest { get; }
    }
}
