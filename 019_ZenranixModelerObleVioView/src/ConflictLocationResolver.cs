/*
 * Shared logic that shortens a ghost flow so it stops before another object or stays inside its
 * container. Subclasses supply the direction-specific containment test, the end-point calculations
 * and the coordinate that varies along the flow.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.View
{
	internal abstract class ConflictLocationResolver
	{
		protected abstract Location CalculateFlowEndLocationForConflictingObject(
			Location ghostStart,
			Rectangle otherObjectMargin);

		protected abstract Location CalculateFlowEndLocationForConflictingContainerBoundary(
			Location ghostEnd,
			Rectangle containerRectangle);

		public abstract int VariableCoordinate(Location location);

		protected abstract bool IsContainedWithin(Location location, Rectangle original, Rectangle margin);

		/// <summary>
		/// If either end of the ghost flow falls in the other object's margin zone, the end is
		/// recomputed from the start; otherwise the proposed end is kept.
		/// </summary>
		public Location FindNonConflictingLocation(
			Location ghostFlowStart,
			Location ghostFlowEnd,
			MicroflowObjectRectangles otherObjectRectangles) =>
			IsContainedWithin(ghostFlowEnd, otherObjectRectangles.Original, otherObjectRectangles.Margin) ||
			IsContainedWithin(ghostFlowStart, otherObjectRectangles.Original, otherObjectRectangles.Margin)
				? CalculateFlowEndLocationForConflictingObject(ghostFlowStart, otherObjectRectangles.Margin)
				: ghostFlowEnd;

		public Location FindNonConflictingLocationWithinContainerBoundary(
			Location ghostStart,
			Location ghostEnd,
			MicroflowObjectRectangles containerRectangle)
		{
			// A start outside the container's padding collapses the flow to its start point. An
			// end outside the padding is pulled back to the padding boundary.
			if (!IsContainedWithin(ghostStart, containerRectangle.Original, containerRectangle.Padding))
			{
				return ghostStart;
			}

			return !IsContainedWithin(ghostEnd, containerRectangle.Original, containerRectangle.Padding)
				? CalculateFlowEndLocationForConflictingContainerBoundary(ghostEnd, containerRectangle.Padding)
				: ghostEnd;
		}
	}
}
