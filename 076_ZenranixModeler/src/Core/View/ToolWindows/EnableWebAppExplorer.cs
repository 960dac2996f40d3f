/*
 * Declares a hidden command-line flag that takes no value, exposed as a service implementing the
 * option-definition contract.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	public class EnableWebAppExplorer : IOptionDefinition
	{
		public string Name => "enable-web-app-explorer";
		public string Description => "Use web app explorer";
		public bool TakesValue => false;
		public bool IsHidden => true;
	}
}
