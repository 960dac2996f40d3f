/*
 * Defines the hidden command-line switch enable-sync-to-device-action, which takes no value; it
 * carries the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class EnablePushToClientActionOption : IOptionDefinition
	{
		public string Name
		{
			get
			{
				return "enable-sync-to-device-action";
			}
		}

		public string Description
		{
			get
			{
				return "Enable usage of a sync to device action in nanoflows";
			}
		}

		public bool TakesValue
		{
			get
			{
				// A plain flag: it is either present or absent.
				return false;
			}
		}

		public bool IsHidden
		{
			get
			{
				return true;
			}
		}
	}
}
