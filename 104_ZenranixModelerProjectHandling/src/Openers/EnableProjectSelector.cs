using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	/// <summary>
	/// Flag that shows the start screen (the app selector) when the IDE starts.
	/// </summary>
	[Service]
	internal class EnableProjectSelector : IOptionDefinition
	{
		public string Name => "enable-project-selector";
		public string Description => "Show the start screen to pick an app when Studio Pro starts.";
		public bool TakesValue => false;
		public bool IsHidden => true;
	}
}
