/*
 * Resolves ghost flow conflicts for flows that leave an object downward, where Y varies along the
 * flow and X stays fixed.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.View
{
	internal class BottomConnectionConflictLocationResolver : ConflictLocationResolver
	{
		/// <summary>
		/// A conflict needs X strictly inside the object's width and Y within the margin's vertical
		/// span, edges included.
		/// </summary>
		protected override bool IsContainedWithin(
			Location location,
			System.Drawing.Rectangle original,
			System.Drawing.Rectangle margin) => location.X < original.Right && location.X > original.Left
			&& location.Y <= margin.Bottom && location.Y >= margin.Top;

		/// <summary>
		/// Stops the flow at the margin's top unless that top lies above the start. For example,
		/// start (100,50) with margin top 80 gives (100,80).
		/// </summary>
		protected override Location CalculateFlowEndLocationForConflictingObject(
			Location ghostStart,
			System.Drawing.Rectangle otherObjectMargin) => otherObjectMargin.Top < ghostStart.Y
			? ghostStart : new Location(ghostStart.X, otherObjectMargin.Top);

		protected override Location CalculateFlowEndLocationForConflictingContainerBoundary(
			Location ghostEnd,
			System.Drawing.Rectangle containerRectangle) => new Location(ghostEnd.X, containerRectangle.Bottom);

		public override int VariableCoordinate(Location location) => location.Y;
	}
}
