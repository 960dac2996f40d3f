/*
 * A GUI plugin with an Init hook and a numeric weight.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins.Gui
{
	[RegisterAll]
	public interface IGuiPlugin
	{
		void Init();

		int Weight { get; }
	}
}
