/*
 * Resolve returns the Eto control for a properties tab view model that CanResolve accepts.
 */
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Properties
{
	[RegisterAll]
	public interface IPropertiesTabControlResolver
	{
		bool CanResolve(PropertiesTabViewModel viewModel);
		Control Resolve(PropertiesTabViewModel viewModel);
	}
}
