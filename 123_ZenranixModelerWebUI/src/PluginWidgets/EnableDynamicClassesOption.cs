/*
 * Defines a hidden command-line flag named enable-dynamic-classes that takes no value, and marks
 * it with the Service attribute for IOptionDefinition.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets
{
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.CommandLine;
	
	[Service(typeof (IOptionDefinition))]
	public class EnableDynamicClassesOption : IOptionDefinition
	{
		public string Name
		{
			get{ return "enable-dynamic-classes"; }
		}

		public string Description
		{
			get{ return "Enable dynamic classes"; }
		}

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
