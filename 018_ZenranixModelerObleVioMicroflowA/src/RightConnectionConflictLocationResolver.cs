/*
 * Resolves ghost-flow conflicts for flows that extend to the right. A point conflicts with an
 * object when it lies strictly between the object's top and bottom and within the margin's left
 * and right edges. A conflicting object cuts the flow short at its margin's left edge, unless that
 * edge is already left of the start. A container boundary ends the flow at the container's right
 * edge.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    internal class RightConnectionConflictLocationResolver : ConflictLocationResolver
    {
        protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin)
        {
            // Top and bottom use strict comparisons, so points on those edges never conflict,
            // while both margin edges count as inside.
            return location.Y < original.Bottom && location.Y > original.Top
                // X State: X <= [ <- Margin -> [ <- Original -> ] ]
                && location.X <= margin.Right && location.X >= margin.Left;
        }
        
        protected override Location CalculateFlowEndLocationForConflictingObject
            (Common.Location ghostStart, Rectangle otherObjectMargin)
        {
            if (otherObjectMargin.Left < ghostStart.X)
            {
                return ghostStart;
            }
            
            return new Location(
                otherObjectMargin.Left,
                ghostStart.Y
            );
        }
        
        protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd,
            Rectangle containerRectangle)
        {
            return new Location(
                containerRectangle.Right,
                ghostEnd.Y
            );
        }

        public override int VariableCoordinate(Location location)
        {
            return location.X;
        }
    }
}
