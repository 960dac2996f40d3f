using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins.Gui
{
    /// <summary>
    /// An extistic plugin for modeler. This plugin should not call propietary API to modeler internals but rather use events to handle operations. This plugin is only executed when Modeler.exe is running.
    /// </summary>
    [RegisterAll]
    public interface IGuiPlugin
    {
        void Init();

        /// <summary>
        /// Separate from Init, and the only call that receives the menu strip.
        /// </summary>
        void InitUI(MenuStrip menuStrip);

        void OnActiveControlChanged(ISelectedObjectProvider control);

        /// <summary>
        /// Weight compares plugins with each other.
        /// </summary>
        int Weight { get; }
    }
}
