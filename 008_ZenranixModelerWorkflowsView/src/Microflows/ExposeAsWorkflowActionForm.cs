/*
 * Registered as a service, this adds the "Expose as workflow action" option for microflows on top
 * of ExposedActionForm. It points the base form at the microflow's WorkflowActionInfo through a
 * read/write pointer. It also supplies the explanatory text, which inserts the microflow's type
 * description into a fixed sentence.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.Microflows
{
    [Service]
    public class ExposeAsWorkflowActionForm : ExposedActionForm
    {
        public override string Name { get { return "Expose as workflow action"; } }
        public override float Weight { get { return 2; } }

        protected override Pointer<MicroflowActionInfo> GetActionInfo(Microflow microflow)
        {
            // The base form reads and writes the exposure settings only through this pointer, so
            // the WorkflowActionInfo property is where they are stored.
            return PointerUtil.New(() => microflow.WorkflowActionInfo, v => microflow.WorkflowActionInfo = v);
        }

        protected override string GetInformationText(Microflow microflow)
        {
            return "Exposing this " + Description.Type(microflow) + " will make it appear in the Toolbox window when editing a workflow, in the category you choose. When this action is used in a workflow, it will show the provided caption and icon.";
        }
    }
}
