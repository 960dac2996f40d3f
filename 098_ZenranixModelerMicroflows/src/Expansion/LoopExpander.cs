/*
 * Grows a loop so that its children's bounds, plus a margin of 10, fit inside it, and shifts the
 * children by how far the left and top edges moved. It then pushes the loop's siblings away on
 * each side that grew and repeats the same steps for each enclosing loop, working outward.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Expansion
{
    public static class LoopExpander
    {
        public static void Expand(LoopedActivity loopedActivity)
        {
            var loopBounds = loopedActivity.GetBounds();
            var childrenBounds = Bounds
                .Union(loopedActivity.Objects.Select(o => o.GetBounds())
                    .ToArray()).Inflate(10, 10);
            // A union with the current bounds means the loop can only grow, never shrink.
            var unionBounds = Bounds.Union(loopBounds, childrenBounds);
            loopedActivity.Size = unionBounds.Size;
            loopedActivity.SetMiddlePoint(unionBounds.Middle);

            // Both deltas are zero or positive: if the left edge moves from 100 to 80, every child
            // moves right by 20.
            var deltaX = loopBounds.Left - unionBounds.Left;
            var deltaY = loopBounds.Top - unionBounds.Top;
            foreach (var child in loopedActivity.Objects)
            {
                child.SetMiddlePoint(child.GetMiddlePoint() + new Dimensions(deltaX, deltaY));
            }

            var otherObjects = loopedActivity.Container.Objects.Except(loopedActivity.Singleton()).ToList();
            // Siblings are pushed only on sides that grew. If the right edge grows from 300 to
            // 340, every sibling with a middle X of 300 or more moves right by 40, and left or top
            // growth gives a negative shift for siblings before that edge.
            if (loopBounds.Left != unionBounds.Left)
            {
                ExpansionExtensions.DisplaceObjects(loopBounds.TopLeft, unionBounds.Left - loopBounds.Left, 0, otherObjects);
            }

            if (loopBounds.Right != unionBounds.Right)
            {
                ExpansionExtensions.DisplaceObjects(loopBounds.TopRight, unionBounds.Right - loopBounds.Right, 0, otherObjects);
            }

            if (loopBounds.Top != unionBounds.Top)
            {
                ExpansionExtensions.DisplaceObjects(loopBounds.TopLeft, 0, unionBounds.Top - loopBounds.Top, otherObjects);
            }

            if (loopBounds.Bottom != unionBounds.Bottom)
            {
                ExpansionExtensions.DisplaceObjects(loopBounds.BottomLeft, 0, unionBounds.Bottom - loopBounds.Bottom, otherObjects);
            }

            // The recursion ends at the first container that is not a LoopedActivity.
            if (loopedActivity.Container.Container is LoopedActivity loop)
            {
                Expand(loop);
            }
        }
    }
}
