/*
 * Declares a hidden command-line flag, enable-connector-kit, which takes no value and is
 * registered as a service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ConnectorKit
{
	[Service]
	public class EnableConnectorKit : IOptionDefinition
	{
		string IOptionDefinition.Name => "enable-connector-kit";

		string IOptionDefinition.Description => "Enables Connector Kit editor feature";

		bool IOptionDefinition.TakesValue => false;

		bool IOptionDefinition.IsHidden => true;
	}
}
