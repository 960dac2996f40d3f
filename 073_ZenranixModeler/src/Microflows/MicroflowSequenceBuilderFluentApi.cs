using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.EditStates;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Helpers that build microflows in code by inserting objects at given points.
	/// </summary>
	public static class MicroflowSequenceBuilderFluentApi
	{
		private static MicroflowObject InsertMicroflowObject(this IMicroflowOrLoop microflowOrLoop, Type microflowObjectType, Point location)
		{
			var microflow = microflowOrLoop.GetMicroflow();
      // Rejects types that this kind of microflow does not permit, before anything is created.
      if (!microflow.MicroflowObjectIsAllowed(microflowObjectType))
        throw new InvalidOperationException(String.Format("Microflow object of type {0} is not allowed.", microflowObjectType));

			var microflowObject = (MicroflowObject) TypeUtil.InvokeConstructor(microflowObjectType, new[] { typeof(MicroflowObjectCollection) }, new object[] { microflow.ObjectCollection });
			// Starting from an empty rectangle at the location and inflating it by the default
			// size centres the object there; a 20x10 size at (100,100) gives a 40x20 box from
			// (80,90).
			var rect = new Rectangle(location, Size.Empty);
			rect.Inflate(microflowObject.DefaultSize);

      microflowOrLoop.ObjectCollection.AddMicroflowObject(microflowObject, rect);

			// An object placed inside a loop may not fit, so the loop is expanded afterwards.
			var loopedActivity = microflowObject.Container.Container as LoopedActivity;
			if (loopedActivity != null)
			{
				LoopExpander.Expand(loopedActivity);
			}

			return microflowObject;
		}

	  /// <summary>
	  /// Creates a microflow object of type T and adds it to the microflow at location.
	  /// </summary>
	  public static T InsertMicroflowObject<T>(this IMicroflowOrLoop microflowOrLoop, Point location) where T : MicroflowObject
	  {
      return (T)InsertMicroflowObject(microflowOrLoop, typeof(T), location);
	  }

		/// <summary>
		/// Creates a microflow object of type T and inserts it into the sequence flow at its middle point.
		/// </summary>
		public static T InsertMicroflowObject<T>(this SequenceFlow sequenceFlow) where T : MicroflowObject
		{
      return sequenceFlow.InsertNewMicroflowObject<T>(sequenceFlow.GetMiddlePoint());
		}
	}
}
