/*
 * Microflow call form: adds a microflow selector and, outside nanoflows, a Task Queue group.
 * inBackground holds the checkbox state apart from QueueId, so the box can be ticked before a
 * queue is chosen; it starts true only when a queue is already set. Each change of microflow,
 * checkbox off or queue re-runs the parameter mapping update.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Queues;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class MicroflowCallActionForm : FlowCallActionForm<MicroflowCall, IMicroflow>
    {

        private bool inBackground;

        public MicroflowCallActionForm(MicroflowCallAction action, IList<Variable> scopeVariables)
            : base(action, scopeVariables)
        {
            inBackground = Element.FlowCall.QueueId != null;
        }


        protected override void CreateFlowSpecificControls(IGroup mainGroup, IGroup actionGrp)
        {
            actionGrp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(Element, "Microflow", current => CommonSelectors.SelectMicroflow(Element, current))
				.Get(() => Element.FlowCall.MicroflowId)
				.Set(v =>
				{
					Element.FlowCall.MicroflowId = v;
					actionParameterMappingUpdater.Update<MicroflowCall, IMicroflow>(Element.FlowCall);
				});

            if (!Element.Container.IsInsideNanoflow)
            {
                var taskQueueGrp = mainGroup.AddGroupBox("Task Queue");
                taskQueueGrp.AddCheckBox("Execute this Microflow in a Task Queue")
                    .Get(()=>inBackground)
                    .Set(updatedInBackground =>
                    {
                        inBackground = updatedInBackground;
                        // Unticking clears the queue so the action no longer runs in one; ticking
                        // alone changes nothing in the model.
                        if (!inBackground)
                        {
                            Element.FlowCall.QueueId = null;
                            actionParameterMappingUpdater.Update<MicroflowCall, IMicroflow>(Element.FlowCall);
                        }
                    });

                taskQueueGrp.AddIdentifierSelector<QueueIdentifier, Queue>(Element, "Select Task Queue", current => CommonSelectors.SelectDocument(Element, current))
                .Get(() => Element.FlowCall.QueueId)
                .Set(q => {
                    Element.FlowCall.QueueId = q;

                    // Clearing the queue also unticks the checkbox, keeping the two in step.
                    if (q == null)
                    {
                        inBackground = false;
                    }

                    actionParameterMappingUpdater.Update<MicroflowCall, IMicroflow>(Element.FlowCall);
                })
                .Editable(inBackground);
            }
        }
    }
}
