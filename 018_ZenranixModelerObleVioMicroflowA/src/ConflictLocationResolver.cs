/*
 * Keeps a ghost flow's end point clear of other objects and inside its container, while subclasses
 * supply the direction-specific geometry. Callers pass the flow's start and end plus an object's
 * original, margin and padding rectangles. The base class decides when there is a conflict, and
 * the subclass computes the replacement point.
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

        public Location FindNonConflictingLocation(Location ghostFlowStart, Location ghostFlowEnd, MicroflowObjectRectangles otherObjectRectangles)
        {
            // A conflict at either end counts. The replacement is computed from the start, so it
            // can collapse the flow onto its start point.
            if (IsContainedWithin(ghostFlowEnd, otherObjectRectangles.Original, otherObjectRectangles.Margin) ||
                IsContainedWithin(ghostFlowStart, otherObjectRectangles.Original, otherObjectRectangles.Margin))
            {
                return CalculateFlowEndLocationForConflictingObject(ghostFlowStart, otherObjectRectangles.Margin);
            }

            return ghostFlowEnd;
        }

        public Location FindNonConflictingLocationWithinContainerBoundary(Location ghostStart, Location ghostEnd, MicroflowObjectRectangles containerRectangle)
        {
            // If the start itself lies outside the container's padding, the flow is collapsed to
            // its start.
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
