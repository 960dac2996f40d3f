/*
 * Hosts the extension lifecycle in the modeler as a plugin. Init registers the configuration and
 * version APIs with the composer, composes every ExtensionBase and initializes each one. Later,
 * project open and close events are forwarded to each extension. Every call into an extension goes
 * through ForEachExtension, so in the interactive modeler a failing extension shows an error
 * dialog and the rest still run, while in headless mode the exception propagates. Init must run
 * before the project handlers, because they iterate the extensions it stores.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extension.Loader.Apis;
using Zenranix.Modeler.Extension.Loader.ModelProxies;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Extension.Loader
{
    [Service]
    internal class ExtensionLoaderPlugin : IPlugin
    {
        /// <summary>
        /// Assigned in Init, and iterated by both project handlers.
        /// </summary>
        private IEnumerable<ExtensionBase> extensions;
        /// <summary>
        /// Holds one proxy per extension per opened project, in extension order. The open handler
        /// enqueues one per extension and the close handler dequeues one per extension, so proxies
        /// pair with extensions only by position. With extensions A and B, opening enqueues pA then
        /// pB, and closing dequeues pA then pB.
        /// </summary>
        private readonly Queue<ModelProxy> modelProxies = new Queue<ModelProxy>();

        private readonly IUnitSaver unitSaver;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IEnvironmentProvider environmentProvider;
        private readonly IExtensionComposer extensionComposer;

        public ExtensionLoaderPlugin(IExtensionComposer extensionComposer, IProjectManager projectManager,
            IModelerSettingsManager modelerSettingsManager, IMarketRestrictions marketRestrictions, 
            IModelerVersionProvider modelerVersionProvider, IEnvironmentProvider environmentProvider,
            IUnitSaver unitSaver)
        {
            this.extensionComposer = extensionComposer;
            this.modelerSettingsManager = modelerSettingsManager;
            this.marketRestrictions = marketRestrictions;
            this.modelerVersionProvider = modelerVersionProvider;
            this.environmentProvider = environmentProvider;
            this.unitSaver = unitSaver;
        }

        /// <summary>
        /// Registers the APIs, then composes and initializes all extensions.
        /// </summary>
        public void Init()
        {
            // Both APIs are registered before ComposeExtensions runs.
            var configurationApi = new ConfigurationProviderApi(modelerSettingsManager, marketRestrictions, environmentProvider);
            extensionComposer.RegisterApi<IConfigurationProvider>(configurationApi);

            var versionApi = new VersionProviderApi(modelerVersionProvider);
            extensionComposer.RegisterApi<IVersionProvider>(versionApi);

            extensions = extensionComposer.ComposeExtensions<ExtensionBase>(out Option<CompositionException> compositionError);

            var modelerCoreIsHeadless = ModelerCore.Instance.IsHeadless;
            // On a composition error the interactive modeler shows a dialog and goes on to
            // initialize whatever extensions were returned, while a headless run rethrows and
            // stops Init.
            if (compositionError.HasValue)
            {
                if (modelerCoreIsHeadless == false)
                {
                    Dialogs.ErrorTopLevel("Failed to initialize extensions", compositionError.Value.ToString());
                }
                else
                {
                    throw compositionError.Value;
                }
            }

            // Initialize the extensions
            extensions.ForEachExtension(e => e.Initialize());
        }

        /// <summary>
        /// Will be called when a project is opened.
        /// </summary>
        public void HandleProjectOpened(IProject project)
        {
            extensions.ForEachExtension(e =>
            {
                // The proxy is named after the extension's assembly and is enqueued before
                // ProjectOpened, so an extension that throws still leaves its proxy in the queue
                // and the close handler stays aligned.
                var modelProxy = new ModelProxy(project, unitSaver, ExtensionUtils.GetExtensionName(e));
                modelProxies.Enqueue(modelProxy);
                e.ProjectOpened(modelProxy);
            });
        }

        /// <summary>
        /// Will be called when a project is closed.
        /// </summary>
        public void HandleProjectClosed(IProject project)
        {
            extensions.ForEachExtension(_ =>
            {
                // Proxies are dequeued in the order they were enqueued, which assumes the same
                // number of extensions as when the project was opened.
                var modelProxy = modelProxies.Dequeue();
                modelProxy.EnsureNoPendingTransaction();
            });
        }

        /// <summary>
        /// Will be called when a project is changed.
        /// </summary>
        public void HandleProjectStructureChanged(IProject project)
        {
        }
    }
}
