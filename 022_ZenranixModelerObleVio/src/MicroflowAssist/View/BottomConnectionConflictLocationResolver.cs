/*
 * Conflict rules for flows leaving an object's bottom side: containment uses the other object's
 * horizontal span and its margin's vertical span, and end points move along Y.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	internal class BottomConnectionConflictLocationResolver : ConflictLocationResolver
	{
		protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin)
		{
			// X bounds are strict and Y bounds inclusive; with original Left 100 and Right 200, a
			// point at X 100 is not contained.
			return location.X < original.Right && location.X > original.Left && location.Y <= margin.Bottom && location.Y >= margin.Top;
		}

		protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin)
		{
			// If the margin begins above the ghost start, the start is returned; otherwise the end
			// stops at the margin top, e.g. start Y 50 and Top 120 give Y 120.
			if (otherObjectMargin.Top < ghostStart.Y)
			{
				return ghostStart;
			}

			return new Location(ghostStart.X, otherObjectMargin.Top);
		}

		protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle)
		{
			return new Location(ghostEnd.X, containerRectangle.Bottom);
		}

		public override int VariableCoordinate(Location location)
		{
			return location.Y;
		}
	}
}
