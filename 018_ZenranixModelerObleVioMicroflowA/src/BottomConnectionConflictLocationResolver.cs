/*
 * Resolves ghost-flow conflicts for a flow leaving the bottom of an object, where Y is the
 * coordinate that varies.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    internal class BottomConnectionConflictLocationResolver : ConflictLocationResolver
    {
        /// <summary>
        /// A point conflicts when its X is strictly inside the object and its Y lies within the
        /// margin, edges included.
        /// </summary>
        protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin) =>
            location.X < original.Right &&
            location.X > original.Left &&
            location.Y <= margin.Bottom &&
            location.Y >= margin.Top;

        /// <summary>
        /// A margin above the start collapses the flow onto its start; otherwise the flow ends at
        /// the margin's top.
        /// </summary>
        protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin) =>
            otherObjectMargin.Top < ghostStart.Y
                ? ghostStart
                : new Location(ghostStart.X, otherObjectMargin.Top);

        protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle) =>
            new Location(ghostEnd.X, containerRectangle.Bottom);

        public override int VariableCoordinate(Location location) => location.Y;
    }
}
