/*
 * Resolves ghost flow conflicts for flows that leave an object to the left, where X varies along
 * the flow and Y stays fixed.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.View
{
	internal class LeftConnectionConflictLocationResolver : ConflictLocationResolver
	{
		/// <summary>
		/// A conflict needs Y strictly inside the object's height and X within the margin's
		/// horizontal span, edges included.
		/// </summary>
		protected override bool IsContainedWithin(
			Location location,
			System.Drawing.Rectangle original,
			System.Drawing.Rectangle margin) => location.Y < original.Bottom && location.Y > original.Top
			&& location.X <= margin.Right && location.X >= margin.Left;

		/// <summary>
		/// Stops the flow at the margin's right edge unless that edge lies right of the start. For
		/// example, start (200,60) with margin right 150 gives (150,60).
		/// </summary>
		protected override Location CalculateFlowEndLocationForConflictingObject(
			Location ghostStart,
			System.Drawing.Rectangle otherObjectMargin) => otherObjectMargin.Right > ghostStart.X
			? ghostStart : new Location(otherObjectMargin.Right, ghostStart.Y);

		protected override Location
			CalculateFlowEndLocationForConflictingContainerBoundary(
				Location ghostEnd,
				System.Drawing.Rectangle containerRectangle) => new Location(containerRectangle.Left, ghostEnd.Y);

		/// <summary>
		/// The value is negated so it grows as the flow extends further left.
		/// </summary>
		public override int VariableCoordinate(Location location) => -location.X;
	}
}
