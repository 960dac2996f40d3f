/*
 * Resolves ghost flow end points for flows leaving an object through its top side, so the flow
 * moves upward toward smaller Y. The base ConflictLocationResolver uses these overrides to decide
 * conflicts, to stop at objects or the container edge, and to rank candidate end points.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.View
{
    class TopConnectionConflictLocationResolver : ConflictLocationResolver
    {
        protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin)
        {
            // A location conflicts when its X lies strictly between the object's own left and
            // right edges and its Y lies within the margin rectangle, edges included.
            return location.X < original.Right && location.X > original.Left && location.Y <= margin.Bottom &&
                   location.Y >= margin.Top;
        }

        protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin)
        {
            // If the object's margin reaches below the start, there is no room to go upward, so
            // the flow collapses to its start. Otherwise it ends at the margin's bottom edge.
            if (otherObjectMargin.Bottom > ghostStart.Y)
            {
                return ghostStart;
            }
            else
            {
                return new Location(ghostStart.X, otherObjectMargin.Bottom);
            }
        }

        protected override Location
            CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle)
        {
            // The flow is cut off at the container's top edge, keeping its X.
            return new Location(ghostEnd.X, containerRectangle.Top);
        }

        public override int VariableCoordinate(Location location)
        {
            // Negating Y makes an ascending sort prefer larger Y, meaning the shortest upward
            // flow.
            return -location.Y;
        }
    }
}
