/*
 * Base for per-direction rules that move the end of a suggested (ghost) flow so it doesn't run
 * into another object or out of its container. The public methods make the decisions, while
 * subclasses supply the geometry: what counts as containment, where the new end goes, and which
 * coordinate varies along the flow.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	internal abstract class ConflictLocationResolver
	{
		protected abstract Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin);
		protected abstract Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle);
		public abstract int VariableCoordinate(Location location);
		protected abstract bool IsContainedWithin(Location location, Rectangle original, Rectangle margin);

		/// <summary>
		/// Tests both the end and the start against the other object's original and margin
		/// rectangles; if either hits, the subclass derives a new end from the start and the
		/// margin, else the end is kept.
		/// </summary>
		public Location FindNonConflictingLocation(Location ghostFlowStart, Location ghostFlowEnd, MicroflowObjectRectangles otherObjectRectangles)
		{
			if (IsContainedWithin(ghostFlowEnd, otherObjectRectangles.Original, otherObjectRectangles.Margin) ||
			    IsContainedWithin(ghostFlowStart, otherObjectRectangles.Original, otherObjectRectangles.Margin))
			{
				return CalculateFlowEndLocationForConflictingObject(ghostFlowStart, otherObjectRectangles.Margin);
			}

			return ghostFlowEnd;
		}

		/// <summary>
		/// Uses the padding, the rectangle shrunk inward, as the boundary. A start outside it is
		/// returned unchanged; an end outside it is clamped to the padding edge by the subclass.
		/// </summary>
		public Location FindNonConflictingLocationWithinContainerBoundary(Location ghostStart, Location ghostEnd, MicroflowObjectRectangles containerRectangle)
		{
			if (!IsContainedWithin(ghostStart, containerRectangle.Original, containerRectangle.Padding))
			{
				return ghostStart;
			}

			if (!IsContainedWithin(ghostEnd, containerRectangle.Original, containerRectangle.Padding))
			{
				return CalculateFlowEndLocationForConflictingContainerBoundary(ghostEnd, containerRectangle.Padding);
			}

			return ghostEnd;
		}
	}
}
