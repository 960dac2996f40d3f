/*
 * Declares a hidden command-line switch that takes no value; the workflow document view checks
 * whether it is present to show the call-workflow activity.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Workflows.View
{
    [Service]
    public class ShowCallWorkflowActionFeatureFlag : IOptionDefinition
    {
        public string Name => "enable-call-workflow-activity";
        public string Description => "Shows call workflow activity in Workflow Editor.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
