/*
 * Creates a properties tab view model through a parameterless Create call.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Properties
{
	[RegisterAll]
	public interface IPropertiesTabViewModelFactory
	{
		PropertiesTabViewModel Create();
	}
}
