/*
 * Conflict rules for flows leaving an object's left side: containment uses the other object's
 * vertical span and its margin's horizontal span, and end points move along X.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	internal class LeftConnectionConflictLocationResolver : ConflictLocationResolver
	{
		protected override bool IsContainedWithin(Location location, Rectangle original, Rectangle margin)
		{
			return location.Y < original.Bottom && location.Y > original.Top && location.X <= margin.Right && location.X >= margin.Left;
		}

		protected override Location CalculateFlowEndLocationForConflictingObject(Location ghostStart, Rectangle otherObjectMargin)
		{
			// If the margin's right edge lies right of the ghost start, the start is returned;
			// otherwise the end stops at that edge, e.g. start X 300 and Right 200 give X 200.
			if (otherObjectMargin.Right > ghostStart.X)
			{
				return ghostStart;
			}

			return new Location(otherObjectMargin.Right, ghostStart.Y);
		}

		protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(Location ghostEnd, Rectangle containerRectangle)
		{
			return new Location(containerRectangle.Left, ghostEnd.Y);
		}

		public override int VariableCoordinate(Location location)
		{
			// Negated so a larger value means farther along a leftward flow, as Y does for the
			// bottom resolver.
			return -location.X;
		}
	}
}
