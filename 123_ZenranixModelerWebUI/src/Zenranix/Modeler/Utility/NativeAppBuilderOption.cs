/*
 * Declares a hidden command-line switch with no value that enables a menu item for opening the
 * native app builder for the current project.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Utility
{
	[Service]
	public class NativeAppBuilderOption : IOptionDefinition
	{
		public string Name => "native-app-builder-enabled";

		public string Description => "Enable menu item for opening Zenranix Native App Builder for the current project";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
