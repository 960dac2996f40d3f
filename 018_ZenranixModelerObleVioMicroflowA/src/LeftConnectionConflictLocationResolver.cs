/*
 * Resolves ghost-flow conflicts for a flow leaving the left side of an object, where X is the
 * coordinate that varies.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    internal class LeftConnectionConflictLocationResolver : ConflictLocationResolver
    {
        protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin) =>
            location.Y < original.Bottom &&
            location.Y > original.Top &&
            location.X <= margin.Right &&
            location.X >= margin.Left;

        /// <summary>
        /// A margin right edge past the start collapses the flow onto its start; otherwise the flow
        /// ends at that edge.
        /// </summary>
        protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin) =>
            otherObjectMargin.Right > ghostStart.X
                ? ghostStart
                : new Location(otherObjectMargin.Right, ghostStart.Y);

        protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle) =>
            new Location(containerRectangle.Left, ghostEnd.Y);

        /// <summary>
        /// X is negated so that a larger value means further along the leftward flow.
        /// </summary>
        public override int VariableCoordinate(Location location) => -location.X;
    }
}
