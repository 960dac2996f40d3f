/*
 * Plugin service whose Init does nothing.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
	public class KafkaPlugin : PluginBase<KafkaPlugin>
	{
		public override void Init()
		{
		}
	}
}
