/*
 * Declares a visible command-line flag, enable-condition-value-groups, that takes no value and is
 * registered as a service.
 */
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.CommandLine;

	[Service]
	public class EnableConditionValueGroups: IOptionDefinition {
		public string Name { get { return "enable-condition-value-groups"; } }
		public string Description { get { return "Enable condition value groups"; } }
		public bool TakesValue { get { return false; } }
		public bool IsHidden { get { return false; } }
	}

}
