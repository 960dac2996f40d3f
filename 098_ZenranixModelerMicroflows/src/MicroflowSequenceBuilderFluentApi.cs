/*
 * Fluent helpers that create a microflow object of a given type after checking that the microflow
 * allows it. They add the object at a location to a microflow or loop, and expand the loop when
 * the object lands inside one.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.Microflows {
	public static class MicroflowSequenceBuilderFluentApi {
		private static MicroflowObject InsertMicroflowObject(this IMicroflowOrLoop microflowOrLoop, Type microflowObjectType, Location location) {
			var microflow = microflowOrLoop.GetMicroflow();
			if (!microflow.MicroflowObjectIsAllowed(microflowObjectType)) {
				throw new InvalidOperationException($"Microflow object of type {microflowObjectType} is not allowed.");
			}
			// The object is built for the microflow's top-level collection even when it is
			// inserted into a loop; AddMicroflowObject then sets its real container.
			var microflowObject = (MicroflowObject)Utility.TypeUtil.InvokeConstructor(microflowObjectType, new[] { typeof(MicroflowObjectCollection) }, microflow.ObjectCollection);
			microflowOrLoop.ObjectCollection.AddMicroflowObject(microflowObject, location);
			// Expansion runs only after the object is in the loop's collection.
			if (microflowObject.Container.Container is LoopedActivity activity) {
				LoopExpander.Expand(activity);
			}
			return microflowObject;
		}

		public static T InsertMicroflowObject<T>(this IMicroflowOrLoop microflowOrLoop, Location location) where T : MicroflowObject {
			return (T)InsertMicroflowObject(microflowOrLoop, typeof(T), location);
		}

		public static T InsertMicroflowObject<T>(this SequenceFlow sequenceFlow, Location? location = null) where T : MicroflowObject {
			// With no location given, the flow's middle point is used.
			return sequenceFlow.InsertNewMicroflowObject<T>(location ?? sequenceFlow.GetMiddlePoint());
		}
	}
}
