/*
 * Declares a hidden command-line flag, taking no value, whose presence turns on developer mode.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View
{
	[Service]
	class DevModeOption : IOptionDefinition
	{
		public string Name { get { return "enable-dev-mode"; } }

		public string Description { get { return "Enable developer mode."; } }

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
