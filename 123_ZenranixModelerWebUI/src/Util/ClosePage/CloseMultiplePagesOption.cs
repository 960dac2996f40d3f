/*
 * Declares a hidden command-line switch with no value that allows closing several pages at once
 * and closing earlier pages when a new one opens.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Util.ClosePage
{
	[Service]
	internal class CloseMultiplePagesOption : IOptionDefinition
	{
		public string Name => "close-multiple-pages";

		public string Description => "Enables the ability to close multiple pages at once, and close previous pages when opening a new one.";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
