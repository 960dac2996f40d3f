/*
 * Declares the DataStorage extension as a plugin registered as a service, whose Init override
 * performs no work.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage
{
    /// <summary>
    /// Contains the DataStorage extension
    /// </summary>
    [Service]
    internal class DataStoragePlugin : PluginBase<DataStoragePlugin>
    {
        public override void Init()
        {
            
        }
    }
}
