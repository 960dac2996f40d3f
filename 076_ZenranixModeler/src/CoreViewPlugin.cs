/*
 * A plugin marked with the Service attribute whose Init step does nothing.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler
{
	[Service]
	internal class CoreViewPlugin : PluginBase<CoreViewPlugin>
	{
		public override void Init()
		{
		}
	}
}
