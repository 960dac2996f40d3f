/*
 * Defines the hidden command-line switch enable-call-microflow-from-nanoflow, which takes no
 * value; it carries the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class EnableCallMicroflowFromNanoflowOption : IOptionDefinition
	{
		public string Name
		{
			get
			{
				return "enable-call-microflow-from-nanoflow";
			}
		}

		public string Description
		{
			get
			{
				return "Enable usage of a call microflow activity in nanoflows";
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
