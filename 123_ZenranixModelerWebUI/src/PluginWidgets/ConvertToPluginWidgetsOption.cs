/*
 * Declares the hidden command-line option convert-to-plugin-widgets, which takes a value, and
 * registers it as a service that enables converting legacy core widgets into plugin widgets.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebUI.PluginWidgets.Factories;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
	[Service]
	public class ConvertToPluginWidgetsOption : IOptionDefinition
	{
		public string Name => "convert-to-plugin-widgets";

		public string Description => "Enable conversion of legacy core widgets to plugin widgets";

		public bool TakesValue => true;

		public bool IsHidden => true;
	}
}
