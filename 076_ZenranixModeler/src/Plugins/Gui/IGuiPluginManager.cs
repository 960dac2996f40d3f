/*
 * Exposes one parameterless Init method for setting up GUI plugins.
 */
namespace Zenranix.Modeler.Plugins.Gui
{
	public interface IGuiPluginManager
	{
		void Init();
	}
}
