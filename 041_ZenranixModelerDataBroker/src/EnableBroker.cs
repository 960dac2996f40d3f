/*
 * Defines a hidden command-line switch that takes no value; BrokerFeatureFlags checks whether it
 * was given.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
	public class EnableBroker : IOptionDefinition
	{
        public string Name => "enable-broker";
        public string Description => "Enable consuming of entities coming from broker";
        public bool TakesValue => false;
        public bool IsHidden => true;
	}
}
