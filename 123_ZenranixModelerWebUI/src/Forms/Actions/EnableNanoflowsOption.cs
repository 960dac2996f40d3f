/*
 * Declares the hidden command-line flag enable-nanoflows, which takes no value, and registers it
 * as a service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	[Service]
	internal class EnableNanoflowsOption : IOptionDefinition
	{
		public string Name => "enable-nanoflows";

		public string Description => "Enable the client-side microflows";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
