/*
 * Gathers a workflow's dependencies from its call-microflow tasks. For each task whose target is a
 * Microflow, it records the microflow and also the parent of that microflow's workflow action
 * icon, resolved against the workflow. Both are handed to the inherited AddDependency.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.ModelServer;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.Sdk
{
    [Service]
    public class WorkflowDependencyCollector : SdkDependencyCollector<Workflow>
    {
        protected override void CollectDependencies(Workflow unit)
        {
            foreach (var microflow in unit.GetAllStorageObjects<CallMicroflowTask>().SelectNotNull(t => t.Microflow as Zenranix.Modeler.Microflows.Microflow).Where(m => m != null))
            {
                // This is null when the microflow has no workflow action info or that info has no
                // icon id; otherwise the icon id's parent is resolved in the workflow's context.
                var icon = microflow.WorkflowActionInfo?.IconId?.ParentId.Resolve(unit);
                // A microflow is always recorded; its workflow action icon only when it resolves.
                AddDependency(microflow, true);
                if (icon != null)
                {
                    AddDependency(icon, true);
                }
            }
        }
    }
}
