/*
 * Declares a hidden command-line flag that takes no value, for enabling native building block and
 * page template documents.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	[Service]
	internal class EnableNativeUIResources : IOptionDefinition
	{
		public string Name => "enable-native-ui-resources";

		public string Description => "Enable native building block and page template documents";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
