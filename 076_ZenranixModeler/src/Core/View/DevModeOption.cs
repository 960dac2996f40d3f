/*
 * Declares a hidden command-line option named enable-dev-mode that takes no value and is described
 * as enabling developer mode.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View
{
	[Service]
	public class DevModeOption : IOptionDefinition
	{
		public string Name => "enable-dev-mode";
		public string Description => "Enable developer mode.";
		public bool TakesValue => false;
		public bool IsHidden => true;
	}
}
