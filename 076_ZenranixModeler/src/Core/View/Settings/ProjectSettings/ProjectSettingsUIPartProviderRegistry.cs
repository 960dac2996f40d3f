/*
 * Plugin service that receives every injected settings UI part provider and exposes them as
 * Providers. Its Init override calls each provider's Init in enumeration order.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    [Service]
    class ProjectSettingsUIPartProviderRegistry : GuiPluginBase
    {
        /// <summary>
        /// Resolves the registered instance through the service locator on every read, with no
        /// caching here.
        /// </summary>
        public static ProjectSettingsUIPartProviderRegistry Instance => Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<ProjectSettingsUIPartProviderRegistry>();

        public IEnumerable<IProjectSettingsUIPartProvider> Providers { get; }

        public ProjectSettingsUIPartProviderRegistry(IEnumerable<IProjectSettingsUIPartProvider> providers)
        {
            Providers = providers;
        }

        public override void Init()
        {
            foreach (var provider in Providers)
            {
                provider.Init();
            }
        }
    }
}
