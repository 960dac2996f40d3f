using System.Windows.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Plugins.Gui {
    /// <summary>
    /// Only Init is required; other hooks default to doing nothing.
    /// </summary>
    public abstract class GuiPluginBase : IGuiPlugin {
        public abstract void Init();

        /// <summary>
        /// Initialize the UI. Can be used to extend menus.
        /// </summary>
        public virtual void InitUI(MenuStrip menuStrip) {
        }

        public virtual void OnActiveControlChanged(ISelectedObjectProvider control) {
        }

        /// <summary>
        /// Specifies the order of menu item generation for this plugin (lower = earlier).
        /// </summary>
        public virtual int Weight => 0;
    }
}
