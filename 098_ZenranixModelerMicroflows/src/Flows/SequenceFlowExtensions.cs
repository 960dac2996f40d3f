/*
 * Splices microflow objects into an existing sequence flow. The objects are first moved into the
 * container of the flow's origin. The existing flow is then redirected to end at the start object,
 * and a new flow is added from the end object to the flow's original destination. The
 * single-object variant passes the same object's ID as both start and end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Flows
{
	public static class SequenceFlowExtensions
	{
		public static void InsertObjectIntoFlow(this SequenceFlow sequenceFlow, IMicroflowObject microflowObject, int incomingConnectionIndex, int outgoingConnectionIndex)
		{
			InsertObjectsIntoFlow(sequenceFlow, new List<IMicroflowObject> { microflowObject }, incomingConnectionIndex, outgoingConnectionIndex, microflowObject.ID, microflowObject.ID);
		}

		public static void InsertObjectsIntoFlow(this SequenceFlow sequenceFlow, ICollection<IMicroflowObject> microflowObjects, int incomingConnectionIndex, int outgoingConnectionIndex, Guid startObjectId, Guid endObjectId)
		{
			var container = sequenceFlow.Origin.Container;
			// Objects already in the origin's container are skipped; all others are removed from
			// their current container, if any, before being added. ToList copies the objects
			// first, so moving them cannot change the sequence being looped over.
			foreach (MicroflowObject microflowObject in microflowObjects.Cast<MicroflowObject>().ToList().ReadOnly().Where(microflowObject => !container.Objects.Contains(microflowObject)))
			{
				microflowObject.Container?.RemoveMicroflowObject(microflowObject);
				container.AddMicroflowObject(microflowObject);
			}
			IMicroflowObject firstMicroflowObject = microflowObjects.FirstOrDefault(obj => obj.ID == startObjectId);
			IMicroflowObject lastMicroflowObject = microflowObjects.FirstOrDefault(obj => obj.ID == endObjectId);
			// If either ID is not among the objects, the objects stay moved but both flows are
			// left as they were.
			if (firstMicroflowObject == null || lastMicroflowObject == null)
			{
				return;
			}

			// The destination and its connection index are saved before SetDestination overwrites
			// them, so the new flow can reconnect to them.
			IMicroflowObject endObject = sequenceFlow.Destination;
			int endObjectConnectionIndex = sequenceFlow.DestinationConnectionIndex;
			sequenceFlow.SetDestination(firstMicroflowObject, incomingConnectionIndex);
			sequenceFlow.Line.Reset();

			var flow = new SequenceFlow(sequenceFlow.Container, lastMicroflowObject, endObject, outgoingConnectionIndex, endObjectConnectionIndex, sequenceFlow.LineType);
			sequenceFlow.Container.AddFlow(flow);
		}
    }
}
