/*
 * Declares a hidden command-line flag, enable-experimental-page-diff, that takes no value and is
 * registered as a service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl.Diffing
{
	[Service]
	class ExperimentalPageDiffOption : IOptionDefinition
	{
		public string Name => "enable-experimental-page-diff";

		public string Description => "Enable experimental page diffing experience.";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
