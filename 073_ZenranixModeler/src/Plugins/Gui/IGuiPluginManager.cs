/*
 * Initializes GUI plugins and sets up their UI on a MenuStrip.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Plugins.Gui
{
    public interface IGuiPluginManager
    {
        void Init();
        void InitUI(MenuStrip menuStrip);
    }
}
