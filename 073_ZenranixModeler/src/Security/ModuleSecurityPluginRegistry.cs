/*
 * Keeps the plugins injected into this service and returns them ordered by ascending Weight,
 * sorting again on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [Service]
    class ModuleSecurityPluginRegistry : PluginBase<ModuleSecurityPluginRegistry>
    {
        private readonly IEnumerable<IModuleSecurityPlugin> plugins;

        public ModuleSecurityPluginRegistry(IEnumerable<IModuleSecurityPlugin> plugins)
        {
            this.plugins = plugins;
        }

        public IEnumerable<IModuleSecurityPlugin> Plugins => plugins.OrderBy(p => p.Weight);
    }
}
