/*
 * Extension methods that splice new nodes into an existing microflow graph and return the new
 * node, so calls can be chained onward from the start event. The Insert methods put the new node
 * into the flow that leaves the object or, for InsertMicroflowActionBefore, the flow that enters
 * it. The Add methods instead draw a new flow from the object to the new node. Each method places
 * the node, adds it to the object collection, links it, calls Postprocess and only then runs the
 * optional setup callback on the new element.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using System;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class MicroflowSequenceBuilderFluentApi
    {
        /// <summary>
        /// Takes the first flow whose origin is the object. For an object with several outgoing
        /// flows, such as a split, the result depends on the order of GetSequenceFlows. If there is
        /// none, First throws InvalidOperationException.
        /// </summary>
        private static SequenceFlow GetCurrentSequenceFlow(MicroflowBase microflow, IMicroflowObject currentObject)
        {
            return microflow.GetSequenceFlows().First(f => f.Origin == currentObject);
        }

        private static SequenceFlow GetCurrentIncomingSequenceFlow(MicroflowBase microflow, IMicroflowObject currentObject)
        {
            // Same as above for the first flow that ends at the object, used to insert ahead of
            // it.
            return microflow.GetSequenceFlows().First(f => f.Destination == currentObject);
        }

        private static (ActionActivity retrieveActivity, T retrieveAction) CreateMicroflowAction<T>(MicroflowBase microflow, SequenceFlow sequenceFlow)
            where T : MicroflowAction
        {
            // The activity starts at the middle point of the flow it will join.
            var action = new ActionActivity(microflow.ObjectCollection, sequenceFlow.GetMiddlePoint(), string.Empty);
            // T must have a constructor taking the ActionActivity as its only argument, since
            // Activator passes just that.
            var retrieveAction = (T)Activator.CreateInstance(typeof(T), action);
            action.Action = retrieveAction;
            microflow.ObjectCollection.AddMicroflowObject(action);

            return (action, retrieveAction);
        }

        public static ActionActivity InsertMicroflowAction<T>(this IMicroflowObject existingAction, Action<T> setup = null)
            where T : MicroflowAction
        {
            var microflow = existingAction.GetMicroflow();
            var sequenceFlow = GetCurrentSequenceFlow(microflow, existingAction);
            var (actionActivity, action) = CreateMicroflowAction<T>(microflow, sequenceFlow);
            // Inserting into the flow keeps the graph linear: the object now leads to the new
            // activity, which then leads on to the old destination.
            sequenceFlow.InsertExistingMicroflowObject(actionActivity);
            // Postprocess runs before setup, so the callback sees the activity already linked into
            // the microflow.
            microflow.Postprocess();
            setup?.Invoke(action);

            return actionActivity;
        }

        public static ActionActivity InsertMicroflowActionBefore<T>(this IMicroflowObject existingAction, Action<T> setup = null)
            where T : MicroflowAction
        {
            var microflow = existingAction.GetMicroflow();
            var sequenceFlow = GetCurrentIncomingSequenceFlow(microflow, existingAction);
            var (actionActivity, action) = CreateMicroflowAction<T>(microflow, sequenceFlow);
            sequenceFlow.InsertExistingMicroflowObject(actionActivity);
            microflow.Postprocess();
            setup?.Invoke(action);

            return actionActivity;
        }

        public static ActionActivity AddMicroflowAction<T>(this IMicroflowObject existingAction, Action<T> setup = null, int originConnectionIndex = -1, int destinationConnectionIndex = -1)
            where T : MicroflowAction
        {
            var microflow = existingAction.GetMicroflow();
            // Here the outgoing flow only provides the position; it is left unchanged, and a
            // separate flow is drawn to the new activity with the given connection indexes.
            var sequenceFlow = GetCurrentSequenceFlow(microflow, existingAction);
            var (actionActivity, action) = CreateMicroflowAction<T>(microflow, sequenceFlow);
            microflow.AddFlow(new SequenceFlow(microflow, existingAction, actionActivity, originConnectionIndex, destinationConnectionIndex));
            microflow.Postprocess();
            setup?.Invoke(action);

            return actionActivity;
        }

        public static ExclusiveSplit InsertExclusiveSplit(this IMicroflowObject existingObject, IMicroflowObject followingObject, Action<ExclusiveSplit> exclusiveSplitAction)
        {
            var microflow = existingObject.GetMicroflow();
            var sequenceFlow = GetCurrentSequenceFlow(microflow, existingObject);

            // The split is placed at the middle of the flow it is inserted into, just as action
            // activities are.
            var split = new ExclusiveSplit(microflow.ObjectCollection, sequenceFlow.GetMiddlePoint());
            microflow.ObjectCollection.AddMicroflowObject(split);
            sequenceFlow.InsertExistingMicroflowObject(split);
            microflow.Postprocess();
            exclusiveSplitAction?.Invoke(split);

            return split;
        }

        public static EndEvent AddEndEvent(this IMicroflowObject existingObject, Action<EndEvent> endEventAction, int originConnectionIndex = -1, int destinationConnectionIndex = -1)
        {
            var microflow = existingObject.GetMicroflow();
            var middlePoint = existingObject.GetMiddlePoint();

            // The end event is placed 100 units below the middle point of the existing object.
            var endEvent = new EndEvent(microflow.ObjectCollection, new Common.Location(middlePoint.X, middlePoint.Y + 100));
            microflow.ObjectCollection.AddMicroflowObject(endEvent);
            // The existing object's current flows are left as they are; the end event gets a new
            // flow of its own from that object.
            microflow.AddFlow(new SequenceFlow(microflow, existingObject, endEvent, originConnectionIndex, destinationConnectionIndex));
            microflow.Postprocess();
            endEventAction?.Invoke(endEvent);

            return endEvent;
        }
    }
}
