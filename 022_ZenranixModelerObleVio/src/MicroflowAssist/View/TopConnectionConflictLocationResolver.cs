/*
 * Conflict rules for ghost flows that leave upward, where the end point's Y is smaller than the
 * start's.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    internal class TopConnectionConflictLocationResolver : ConflictLocationResolver
    {
        protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin)
        {
            // Requires X strictly between the object's own left and right edges, and Y inclusively
            // within the margin's top and bottom.
            return location.X < original.Right && location.X > original.Left
                                               && location.Y <= margin.Bottom && location.Y >= margin.Top;
        }

        protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin)
        {
            // A margin that reaches below the start gives a zero-length flow. Otherwise the flow
            // ends at the margin bottom, so start (100,200) with bottom 150 ends at (100,150).
            if (otherObjectMargin.Bottom > ghostStart.Y)
            {
                return ghostStart;
            }
            else
            {
                return new Location(ghostStart.X, otherObjectMargin.Bottom);
            }
        }

        protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle)
        {
            return new Location(ghostEnd.X, containerRectangle.Top);
        }

        public override int VariableCoordinate(Location location)
        {
            // The Y is negated so that ascending order puts the largest Y, the end nearest the
            // start, first.
            return -location.Y;
        }
    }
}
