/*
 * Declares the workflow plugin, adding no members to PluginBase.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows
{
    [Service]
    public class WorkflowsPlugin : PluginBase<WorkflowsPlugin>
    {
    }
}
