/*
 * Handles placement conflicts for a connection on the right side, where X is the variable
 * coordinate.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.View
{
    internal class RightConnectionConflictLocationResolver : ConflictLocationResolver
    {
        /// <summary>
        /// Y must lie strictly inside the object's vertical span, while X may sit on the margin's
        /// left or right edge.
        /// </summary>
        protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin)
            => (location.Y < original.Bottom) &&
               (location.Y > original.Top) &&
               (location.X <= margin.Right) &&
               (location.X >= margin.Left);

        /// <summary>
        /// If the margin's left edge is at or beyond the ghost start, the end moves to that edge at
        /// the same Y; otherwise the start point is returned.
        /// </summary>
        protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart,
            Rectangle otherObjectMargin)
            => otherObjectMargin.Left >= ghostStart.X
                ? new Location(otherObjectMargin.Left, ghostStart.Y) // move to left
                : ghostStart;

        protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd,
            Rectangle containerRectangle)
            => new Location(containerRectangle.Right, ghostEnd.Y); // move to left

        public override int VariableCoordinate(Location location) => location.X;
    }
}
