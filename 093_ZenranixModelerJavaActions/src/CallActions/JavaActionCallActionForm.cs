/*
 * Builds the "Task Queue" section of the editor for a Java action call. The constructor sets a
 * local flag from whether the action already has a queue id. The checkbox and the queue selector
 * both keep that flag in step with the action's QueueId. Any change that clears or assigns a queue
 * then asks the parameter mapping updater to refresh the action's mappings.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    internal class JavaActionCallActionForm : CodeActionCallActionForm<JavaAction, JavaActionParameter,
        JavaActionParameterMapping>
    {
        private readonly JavaActionCallAction javaAction;
        private bool inBackground;

        public JavaActionCallActionForm(JavaActionCallAction action) :
            base(action, Utility.DIContainer.ServiceLocator.Resolve<IJavaActionParameterMappingUpdater>(), Utility.DIContainer.ServiceLocator.Resolve<IJavaActionParameterTypeManager>())
        {
            this.javaAction = action;
            // The flag starts true only when a queue is already assigned.
            this.inBackground = action.QueueId != null;
        }

        protected override void CollectSpecificControls(IGroup form)
        {
            var queueGroup = form.AddGroupBox("Task Queue");
            queueGroup.AddCheckBox("Execute this Java action in a Task Queue")
                .Get(() => inBackground)
                .Set(updatedInBackground =>
                {
                    inBackground = updatedInBackground;
                    // Unchecking clears the queue and refreshes mappings. Checking only sets the
                    // flag, so QueueId stays null until a queue is picked.
                    if (!inBackground)
                    {
                        javaAction.QueueId = null;
                        actionParameterMappingUpdater.Update(javaAction, Element.Action);
                    }
                });
            // Editable receives the flag's value at the time the controls are collected, as a
            // plain bool.
            queueGroup.AddIdentifierSelector<QueueIdentifier, Queue>(Element, "Select Task Queue",
                    (Queue current) => CommonSelectors.SelectDocument(Element, current))
                .Get(() => javaAction.QueueId)
                .Set(q =>
                {
                    javaAction.QueueId = q;
                    // Selecting null also turns the flag off, so the checkbox and the selection
                    // cannot disagree.
                    inBackground = q != null;
                    actionParameterMappingUpdater.Update(javaAction, Element.Action);
                })
                .Editable(inBackground);
        }
    }
}
