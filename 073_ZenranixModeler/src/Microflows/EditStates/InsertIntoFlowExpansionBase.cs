/*
 * Clears space around an object dropped into a sequence flow by pushing nearby objects in the same
 * container away, then grows any enclosing loop to fit. DoExpand repeatedly finds an object
 * overlapping the moving object's rectangle, widened by a flow length on each side. It asks the
 * displacement strategy for an axis using Flow, then shifts objects on the far side of the moving
 * object's middle by the overlap's width or height. Subclasses set Flow before calling DoExpand.
 */
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.EditStates
{
	/// <summary>
	/// Shared logic to expand a microflow based on the flow an object is dropped into
	/// </summary>
	public abstract class InsertIntoFlowExpansionBase
	{
		public SequenceFlow Flow { get; protected set; }

		protected void DoExpand(MicroflowObject movingObject, IDisplacementStrategy displacementStrategy)
		{
			var movingObjectRectangle = movingObject.GetRectangle();
			// Inflating by FLOW_DEFAULT_LENGTH on every side keeps a flow's length of room between
			// the object and its neighbours, not merely no touching.
			movingObjectRectangle.Inflate(ExpansionExtensions.FLOW_DEFAULT_LENGTH, ExpansionExtensions.FLOW_DEFAULT_LENGTH);
			var objectsToDisplace = movingObject.Container.Objects.Except(movingObject.Singleton()).ToList();
			var hasDisplaced = false;

			// Get all objects on the path of movingObject and push them aside
			while (true)
			{
				var overlappingObject = objectsToDisplace.FirstOrDefault(obj => obj.GetRectangle().IntersectsWith(movingObjectRectangle));
				if (overlappingObject == null) { break; }

				// Determine how far we need to move this object
				var overlapRectangle = movingObjectRectangle;
				overlapRectangle.Intersect(overlappingObject.GetRectangle());
				int dx, dy;
				GetOptimalDisplacement(overlapRectangle, movingObject, overlappingObject, displacementStrategy, out dx, out dy);
				if (dx == 0 && dy == 0) { continue; }

				// Move the objects
				ExpansionExtensions.DisplaceObjects(movingObject.GetMiddlePoint(), dx, dy, objectsToDisplace);
				hasDisplaced = true;
			}
			if (!hasDisplaced) { return; }
			// The enclosing loop is grown only when something moved and the object's container
			// sits inside a loop.
			var loopedActivity = movingObject.Container.Container as LoopedActivity;
			if (loopedActivity != null) { LoopExpander.Expand(loopedActivity); }
		}

		private void GetOptimalDisplacement(Rectangle overlapRectangle, MicroflowObject movingObject, IMicroflowObject overlappingObject,
			IDisplacementStrategy displacementStrategy, out int dx, out int dy)
		{
			var movingObjectMiddle = movingObject.GetMiddlePoint();
			var displaceableObjectMiddle = overlappingObject.GetMiddlePoint();
			var displacement = displacementStrategy.GetDisplacement(movingObject, overlappingObject, Flow);
			// Pushes away from the moving object: an overlap 20 wide, with the moving middle at X
			// 200 and the other at X 150, gives dx -20, and DisplaceObjects then moves every
			// object left of X 200 by -20.
			dx = displacement == Displacement.Horizontally || displacement == Displacement.Both ? movingObjectMiddle.X > displaceableObjectMiddle.X ? -overlapRectangle.Width : overlapRectangle.Width : 0;
			dy = displacement == Displacement.Vertically || displacement == Displacement.Both ? movingObjectMiddle.Y > displaceableObjectMiddle.Y ? -overlapRectangle.Height : overlapRectangle.Height : 0;
		}
	}
}
