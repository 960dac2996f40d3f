/*
 * Declares a hidden command-line option, taking no value, that enables starting the runtime from a
 * configuration file.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Deployment.Local
{
	[Service]
	public class ConfigBootFeature : IOptionDefinition
	{
		public string Name => "enable-config-boot";

		public string Description => "Enables starting the runtime using a configuration file.";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
