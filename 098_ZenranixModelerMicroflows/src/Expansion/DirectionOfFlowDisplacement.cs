/*
 * Picks the axis along which neighbours are pushed aside for a flow, from the slope between the
 * centres of its origin and destination; with no flow it returns Displacement.None.
 */
using System;

namespace Zenranix.Modeler.Microflows.Expansion
{
    internal class DirectionOfFlowDisplacement : IDisplacementStrategy
    {
        public Displacement GetDisplacement(SequenceFlow flow = null)
        {
            if (flow == null)
            {
                return Displacement.None;
            }

            var origCenter = flow.Origin.GetMiddlePoint();
            var destCenter = flow.Destination.GetMiddlePoint();
            // When both centres share the same X, m stays at float.MaxValue, which avoids a zero
            // divisor and selects Vertically.
            var m = float.MaxValue;
            if (origCenter.X != destCenter.X)
            {
                m = (float)(origCenter.Y - destCenter.Y) / (origCenter.X - destCenter.X);
            }

            // A slope of exactly 1 counts as Horizontally. From (0,0) to (100,30), m is 0.3, so
            // the result is Horizontally.
            return Math.Abs(m) > 1
                ? Displacement.Vertically
                : Displacement.Horizontally;
        }
    }
}
