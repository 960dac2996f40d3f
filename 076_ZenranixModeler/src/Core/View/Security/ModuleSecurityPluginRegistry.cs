/*
 * Service that holds every injected IModuleViewAccessPlugin and hands them out sorted by Weight,
 * lowest first. The sort runs again on each read of Plugins.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Security
{
    [Service]
    class ModuleSecurityPluginRegistry : PluginBase<ModuleSecurityPluginRegistry>
    {
        private readonly IEnumerable<IModuleViewAccessPlugin> plugins;

        public ModuleSecurityPluginRegistry(IEnumerable<IModuleViewAccessPlugin> plugins)
        {
            this.plugins = plugins;
        }

        public IEnumerable<IModuleViewAccessPlugin> Plugins => plugins.OrderBy(p => p.Weight);
    }
}
