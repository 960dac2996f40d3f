/*
 * Base for GUI plugins: weight defaults to zero, and subclasses supply Init.
 */
namespace Zenranix.Modeler.Plugins.Gui
{
    public abstract class GuiPluginBase : IGuiPlugin
    {
        public virtual int Weight => 0;
        public abstract void Init();
    }
}
