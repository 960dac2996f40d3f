/*
 * Works out, for one module, whether each registered module view access plugin is configured, and
 * exposes that as status text and cell colours. The flags are computed once in the constructor
 * against the given public identifiers; the later calls only look them up.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Core.View.Security;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Core.View.Projects.Security
{
    internal class ModuleStatusReport
    {
        private readonly Dictionary<IModuleViewAccessPlugin, bool> pluginConfigured;

        public ModuleStatusReport(IModule module, HashSet<IIdentifier> publicIds)
        {
            Module = module;
            pluginConfigured = new Dictionary<IModuleViewAccessPlugin, bool>();
            foreach (IModuleViewAccessPlugin plugin in DIContainer.ServiceLocator.ObsoleteResolve<ModuleSecurityPluginRegistry>().Plugins)
            {
                // A plugin not shown for this module at the project's security level counts as
                // configured; otherwise IsConfigured decides. For example, Show returning false
                // gives true without calling IsConfigured.
                pluginConfigured[plugin] = !plugin.Show(module, module.GetProject().Security.SecurityLevel) || plugin.IsConfigured(module, publicIds);
            }
        }

        public IModule Module { get; }

        /// <summary>
        /// Also true when no plugins are registered, since All over an empty dictionary is true.
        /// </summary>
        public bool AllPluginsConfigured => pluginConfigured.All(p => p.Value);

        public string GetStatus(IModuleViewAccessPlugin plugin)
        {
            if (!PluginConfigured(plugin))
            {
                return "Incomplete";
            }

            return "Complete";
        }

        public Color GetTextColor(IModuleViewAccessPlugin plugin)
        {
            return PluginConfigured(plugin) ? ColorScheme.Text.Default : ColorScheme.ProjectSecurity.IncompleteCellText;
        }

        public Color GetBackgroundColor(IModuleViewAccessPlugin plugin)
        {
            return PluginConfigured(plugin) ? ColorScheme.Controls.Grid.CellBackgroundDefault : ColorScheme.ProjectSecurity.IncompleteCellBackground;
        }

        private bool PluginConfigured(IModuleViewAccessPlugin plugin)
        {
            // A plugin that was not in the registry at construction throws KeyNotFoundException
            // here.
            return pluginConfigured[plugin];
        }
    }
}
