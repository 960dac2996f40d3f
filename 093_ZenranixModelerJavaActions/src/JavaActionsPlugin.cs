using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Plugin for the java actions.
	/// </summary>
	[Service]
	public class JavaActionsPlugin : PluginBase<JavaActionsPlugin>
	{
	}
}
