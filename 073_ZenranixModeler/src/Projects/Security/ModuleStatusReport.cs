/*
 * Builds a snapshot of module security status. The constructor asks every plugin in the module
 * security registry, once, whether it is complete for one module, and keeps the answers in a
 * dictionary keyed by plugin. The status text, the row colour and the overall flag are all read
 * from that dictionary and are never recomputed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Security;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.Projects.Security
{
    class ModuleStatusReport
    {
        private readonly IModule module;
        private readonly Dictionary<IModuleSecurityPlugin, bool> pluginConfigured;

        public ModuleStatusReport(IModule module, HashSet<IIdentifier> publicIds)
        {
            this.module = module;
            this.pluginConfigured = new Dictionary<IModuleSecurityPlugin, bool>();
            // A plugin that is not shown for this module at the project's current security level
            // counts as complete. Only shown plugins are checked against the public identifiers.
            foreach (var plugin in PluginBase<ModuleSecurityPluginRegistry>.Instance.Plugins)
            {
                bool configurationComplete = !plugin.Show(module, module.GetProject().Security.SecurityLevel) || plugin.IsConfigured(module, publicIds);
                pluginConfigured[plugin] = configurationComplete;
            }
        }

        public IModule Module
        {
            get { return module; }
        }

        public bool AllPlugingsConfigured
        {
            get
            {
                // With no registered plugins the dictionary is empty, and All returns true.
                return pluginConfigured.All(p => p.Value);
            }
        }

        public bool PluginConfigured(IModuleSecurityPlugin plugin)
        {
            // Throws KeyNotFoundException for a plugin that was not in the registry when this
            // report was built.
            return pluginConfigured[plugin];
        }

        public string GetStatus(IModuleSecurityPlugin plugin)
        {
            if (!PluginConfigured(plugin))
            {
                return "Incomplete";
            }
            else
            {
                return "Complete";
            }
        }
        /// <summary>
        /// Incomplete plugins are highlighted yellow. Complete ones stay white, matching the text
        /// from GetStatus.
        /// </summary>
        public Color GetColor(IModuleSecurityPlugin plugin)
        {
            if (!PluginConfigured(plugin))
            {
                return Color.Yellow;
            }
            else
            {
                return Color.White;
            }
        }

    }
}
