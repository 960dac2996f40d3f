/*
 * Plugin service for the database connector; the class adds no members of its own and relies on
 * PluginBase.
 */
using Zenranix.Modeler.DatabaseConnector;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [Service]
    public class DatabaseConnectorPlugin : PluginBase<DatabaseConnectorPlugin>
    {
    }
}
