/*
 * Grows a loop until it encloses its inner objects with a margin, then pushes the loop's sibling
 * objects out of the way on each side that grew. It repeats this for the loop that contains this
 * one, so nested loops widen outward level by level.
 */
using System.Linq;
using System.Drawing;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.EditStates
{
	public static class LoopExpander
	{
		public static void Expand(Loops.LoopedActivity loopedActivity)
		{
			var outerRectangle = loopedActivity.GetRectangle();
			var loopObjectsRectangle = GetLoopObjectsRectangle(loopedActivity);
			// Adds a margin of two grid sizes around the inner objects; taking the union with the
			// current bounds means the loop never shrinks here.
			loopObjectsRectangle.Inflate(Util.GridSize * 2, Util.GridSize * 2);
			var joinedRectangle = Rectangle.Union(outerRectangle, loopObjectsRectangle);

			loopedActivity.Size = joinedRectangle.Size;
			loopedActivity.SetMiddlePoint(joinedRectangle.GetMiddlePoint());

			// These are how far the left and top edges moved outward, never negative: a left edge
			// going from 100 to 80 gives dx 20, and each inner object is shifted by that amount.
			var dx = outerRectangle.Left - joinedRectangle.Left;
			var dy = outerRectangle.Top - joinedRectangle.Top;

			foreach (var obj in loopedActivity.Objects)
			{
				obj.SetMiddlePoint(obj.GetMiddlePoint() + new Size(dx, dy));
			}

			var objectsToDisplace = loopedActivity.Container.Objects.Except(loopedActivity.Singleton()).ToList();

			if (outerRectangle.Left != joinedRectangle.Left)
			{
				// The left-edge delta is negative, so objects whose middle lies left of the old
				// left edge move further left; the other three sides work the same way in their
				// own direction.
				ExpansionExtensions.DisplaceObjects(outerRectangle.GetTopLeft(), joinedRectangle.Left - outerRectangle.Left, 0, objectsToDisplace);
			}

			if (outerRectangle.Right != joinedRectangle.Right)
			{
				ExpansionExtensions.DisplaceObjects(outerRectangle.GetTopRight(), joinedRectangle.Right - outerRectangle.Right, 0, objectsToDisplace);
			}

			if (outerRectangle.Top != joinedRectangle.Top)
			{
				ExpansionExtensions.DisplaceObjects(outerRectangle.GetTopLeft(), 0, joinedRectangle.Top - outerRectangle.Top, objectsToDisplace);
			}

			if (outerRectangle.Bottom != joinedRectangle.Bottom)
			{
				ExpansionExtensions.DisplaceObjects(outerRectangle.GetBottomLeft(), 0, joinedRectangle.Bottom - outerRectangle.Bottom, objectsToDisplace);
			}

			var outerLoop = loopedActivity.Container.Container as Loops.LoopedActivity;
			if (outerLoop != null)
			{
				Expand(outerLoop);
			}
		}

		private static Rectangle GetLoopObjectsRectangle(Loops.LoopedActivity loop)
		{
			var objectRectangles = loop.Objects.Select(o => o.GetRectangle()).ToList();
			// The loop needs at least one object, since First is taken on the list of rectangles.
			var first = objectRectangles.First();
			return objectRectangles.Skip(1).Aggregate(first, Rectangle.Union);
		}
	}
}
