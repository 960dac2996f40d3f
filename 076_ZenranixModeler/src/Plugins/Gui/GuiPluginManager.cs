/*
 * Calls Init on every injected GUI plugin, in ascending Weight order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins.Gui
{
    [Service]
    internal class GuiPluginManager : IGuiPluginManager
    {
        private readonly IEnumerable<IGuiPlugin> guiPlugins;
        
        public GuiPluginManager(IEnumerable<IGuiPlugin> guiPlugins)
        {
            this.guiPlugins = guiPlugins;
        }

        public void Init()
        {
            // OrderBy is stable, so plugins with equal Weight keep their injected order; for
            // example, weights 5, 0, 0 run the two zero-weight plugins first, then the 5.
            foreach (var guiPlugin in guiPlugins.OrderBy(p => p.Weight))
            {
                guiPlugin.Init();
            }
        }
    }
}
