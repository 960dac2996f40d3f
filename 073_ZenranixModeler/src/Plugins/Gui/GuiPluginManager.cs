/*
 * Drives GUI plugin startup in two passes. Init calls each plugin's own Init and hooks its
 * OnActiveControlChanged into the tabbed editor manager. InitUI later lets each plugin add to the
 * shared MenuStrip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins.Gui {
    [Service]
    internal class GuiPluginManager : IGuiPluginManager {
        private readonly IEnumerable<IGuiPlugin>
            guiPlugins; // needs to be enumerable. some plugins could be registered after the plugin manager is constructed (after receiving license)!

        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly ICrossPlatformYesNo crossPlatformYesNo;

        public GuiPluginManager(IEnumerable<IGuiPlugin> guiPlugins, ITabbedEditorManager tabbedEditorManager,
            ICrossPlatformYesNo crossPlatformYesNo) {
            this.guiPlugins = guiPlugins;
            this.tabbedEditorManager = tabbedEditorManager;
            this.crossPlatformYesNo = crossPlatformYesNo;
        }

        public void Init() {
            foreach (var guiPlugin in guiPlugins) {
                guiPlugin.Init();
                tabbedEditorManager.RegisterActiveControlChangedHandler(guiPlugin.OnActiveControlChanged);
            }
        }

        public void InitUI(MenuStrip menuStrip) {
            // OrderBy sorts by ascending Weight and is stable, so plugins with equal weights (for
            // example two at the default 0) keep their enumeration order.
            foreach (var plugin in guiPlugins.OrderBy(p => p.Weight)) {
                plugin.InitUI(menuStrip);
            }
        }
    }
}
