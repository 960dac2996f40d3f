/*
 * Declares a hidden, value-less command-line switch, enable-hidden-modules, used to debug app
 * service calls.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
	[Service]
	class EnableHiddenModulesOption : IOptionDefinition
	{
		public string Name => "enable-hidden-modules";
		public string Description => "Enable hidden modules to debug app service calls.";
		public bool TakesValue => false;
		public bool IsHidden => true;
	}
}
