using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.EditStates
{
	/// <summary>
	/// Determines how a microflow is expanded when a single object is dragged over a flow
	/// </summary>
	public class InsertIntoFlowExpansion : InsertIntoFlowExpansionBase, IExpansionStrategy
	{
		private readonly MicroflowBase microflow;

		public InsertIntoFlowExpansion(MicroflowBase microflow)
		{
			this.microflow = microflow;
		}

		/// <summary>
		/// Executes the expansion. The object is checked for overlap with the contents of the place it is dropped
		/// in and objects are moved to make space for the new object
		/// </summary>
		/// <param name="draggedObjects">Collection of the objects that have been moved to a new location and need to be inserted into the microflow</param>
		/// <param name="location">The point of the drop in the object's container's coordinates</param>
		public void Expand(List<MicroflowObject> draggedObjects, Point location)
		{
			// Only a single dragged object is inserted. Dragging several leaves the layout
			// unchanged.
			if (draggedObjects.Count != 1) { return; }
			var obj = draggedObjects.Single();
			// Flow is stored before the check, so it holds the flow found for the last drop even
			// when insertion is refused.
			Flow = ExpansionExtensions.FindSequenceFlow(microflow, obj, location);
			// A null flow, an object that cannot take the flow, or a moving flow end all cancel
			// the insertion.
			if (!ExpansionExtensions.CanInsertIntoFlow(obj, draggedObjects, Flow)) { return; }
			DoExpand(obj, new DirectionOfFlowDisplacement());
		}
	}
}
