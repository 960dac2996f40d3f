/*
 * Turns lists of loaded extensions into EXTENSION_LOADED analytics events and passes them to the
 * analytics event manager. There are two entry points, one for add-on extensions that come from
 * protected modules and one for development extensions, and both go through SendEvents. Events are
 * built lazily: each entry point wraps a gather method in a delegate, so no event objects exist
 * until that delegate is invoked and enumerated. The development-flag option is read once, in the
 * constructor, and copied onto every event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Extensibility.Analytics
{
    [Service]
    internal class ExtensionLoadingAnalyticsManager : IExtensionLoadingAnalyticsManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly bool isDevelopmentFlagOn;

        public ExtensionLoadingAnalyticsManager(IAnalyticsEventManager analyticsEventManager, IOptionProvider optionProvider)
        {
            this.analyticsEventManager = analyticsEventManager;
            // Read only here, so every event carries the option as it stood when this service was
            // constructed.
            this.isDevelopmentFlagOn = optionProvider.Options.IsOptionSpecified<ExtensionDevelopmentFeature>();
        }

        public void SendEventsForAddOnExtensions(IReadOnlyList<IProtectedModule> modules,
            IReadOnlyList<ExtensionLoadInfo> loadedExtensions, ExtensionType extensionType, LoadTrigger loadTrigger)
        {
            SendEvents(loadedExtensions,
                () => GatherAddOnExtensionsForEvent(modules, loadedExtensions, extensionType, loadTrigger));
        }

        public void SendEventsForDevExtensions(IReadOnlyList<ExtensionLoadInfo> loadedExtensions, ExtensionType extensionType, LoadTrigger loadTrigger)
        {
            SendEvents(loadedExtensions, () => GatherDevExtensionsForEvent(loadedExtensions, extensionType, loadTrigger));
        }

        private void SendEvents(IEnumerable<ExtensionLoadInfo> loadedExtensions,
            Func<IEnumerable<IAnalyticsEvent>> gatherExtensions)
        {
            // An empty list returns before anything reaches the event manager. A non-empty list
            // for add-ons can still produce zero events if no module matches.
            if (!loadedExtensions.Any())
            {
                return;
            }

            analyticsEventManager.SendEvents(gatherExtensions);
        }

        private IEnumerable<ExtensionLoadedAnalyticsEvent> GatherAddOnExtensionsForEvent(IReadOnlyList<IProtectedModule> modules,
            IReadOnlyList<ExtensionLoadInfo> loadedExtensions, ExtensionType extensionType, LoadTrigger loadTrigger)
        {
            // The loop runs over modules, not loaded extensions. A loaded extension with no
            // matching module gets no event, and a module whose extension was not loaded is
            // skipped by the continue.
            foreach (var module in modules)
            {
                var (extensionName, identifierKey) = module.Extension.Value;
                // The match needs both name and key. SingleOrDefault throws if two loaded entries
                // share the same pair, and that happens only when the sequence is enumerated.
                var extension = loadedExtensions.SingleOrDefault(e =>
                    e.ExtensionName == extensionName && e.ExtensionIdentifier.ExtensionKey == identifierKey);

                if (extension is null) continue;

                // Add-on events carry the module ID and store version but no hash. Source is
                // Marketplace when the module came from the app store, otherwise Local.
                yield return new ExtensionLoadedAnalyticsEvent(
                    module.ImplementationModule.Value.ID.ToString(),
                    module.ImplementationModule.Value.AppStoreVersionGuid,
                    null,
                    isDevelopmentFlagOn,
                    LoadedExtensionMode.AddOnModule,
                    extensionType,
                    module.ImplementationModule.Value.FromAppStore ? Source.Marketplace : Source.Local,
                    loadTrigger);
            }
        }

        /// <summary>
        /// Development extensions have no module, so ID, store version and source are null. Their
        /// key reaches the event only as a SHA-256 hash.
        /// </summary>
        private IEnumerable<ExtensionLoadedAnalyticsEvent> GatherDevExtensionsForEvent(
            IEnumerable<ExtensionLoadInfo> loadedExtensions, ExtensionType extensionType, LoadTrigger loadTrigger) =>
            loadedExtensions.Select(e =>
                new ExtensionLoadedAnalyticsEvent(null, null, HashUtil.CreateSHA256Hash(e.ExtensionIdentifier.ExtensionKey),
                    isDevelopmentFlagOn, LoadedExtensionMode.Development, extensionType, null, loadTrigger));
    }
}
