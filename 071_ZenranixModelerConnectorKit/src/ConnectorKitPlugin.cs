/*
 * Declares the connector kit plugin as a service and takes all of its behaviour from PluginBase.
 */
using Zenranix.Modeler.ConnectorKit.ConnectorDocument;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ConnectorKit
{
	[Service]
	public class ConnectorKitPlugin : PluginBase<ConnectorKitPlugin>;
}
