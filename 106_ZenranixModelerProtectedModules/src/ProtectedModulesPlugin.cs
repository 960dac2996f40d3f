/*
 * Plugin service for protected modules; all behaviour comes from PluginBase.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
	[Service]
	public class ProtectedModulesPlugin : PluginBase<ProtectedModulesPlugin>
	{
	}
}
