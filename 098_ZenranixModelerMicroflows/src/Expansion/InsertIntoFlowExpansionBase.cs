/*
 * Makes room for an object dropped into a flow by pushing the other objects in its container aside
 * until nothing overlaps an inflated area around it, then grows the enclosing loop if anything
 * moved. Subclasses set Flow before calling DoExpand or Displace, because the displacement
 * strategy reads Flow to choose an axis. Displace repeats a cycle: it finds the first overlapping
 * object, derives a shift from the size of the overlap, applies that shift to all other objects
 * and looks again.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Expansion
{
    public abstract class InsertIntoFlowExpansionBase
    {
        /// <summary>
        /// Null until a subclass sets it; with DirectionOfFlowDisplacement, a null flow gives
        /// Displacement.None and so no movement.
        /// </summary>
        [CanBeNull]
        public SequenceFlow Flow { get; protected set; }

        protected void DoExpand(IMicroflowObject movingObject, IDisplacementStrategy displacementStrategy)
        {
            // The bounds are inflated by FLOW_DEFAULT_LENGTH, so neighbours within that distance
            // also count as overlapping.
            var movingObjectRectangle =
                movingObject.GetBounds().Inflate(ExpansionExtensions.FLOW_DEFAULT_LENGTH, ExpansionExtensions.FLOW_DEFAULT_LENGTH);
            var otherObjects = movingObject.Container.Objects.Except(movingObject.Singleton()).ToList();
            var hasExpandedLoop = Displace(movingObject.GetMiddlePoint(), displacementStrategy,
                otherObjects, movingObjectRectangle);
            // Only the direct parent loop is expanded here; LoopExpander then continues outward
            // through any enclosing loops.
            if (hasExpandedLoop && movingObject.Container.Container is LoopedActivity loop)
            {
                LoopExpander.Expand(loop);
            }
        }

        protected bool Displace(Location originMovingPoint, IDisplacementStrategy displacementStrategy, 
            IReadOnlyList<IMicroflowObject> otherObjects, Bounds movingObjectRectangle)
        {
            var hasExpandedLoop = false;
            // Stops when no other object overlaps, or when the strategy yields no axis, so that dx
            // and dy are both 0; the second case includes Displacement.None.
            while (true)
            {
                var intersectingObject =
                    otherObjects
                        .FirstOrDefault(obj => obj.GetBounds().IntersectsWith(movingObjectRectangle));
                if (intersectingObject == null)
                {
                    break;
                }

                var overlapRectangle = movingObjectRectangle.Intersect(intersectingObject.GetBounds());
                GetOptimalDisplacement(overlapRectangle, originMovingPoint,
                    intersectingObject.GetMiddlePoint(), displacementStrategy, out var dx, out var dy);
                if (dx == 0 && dy == 0)
                {
                    break;
                }

                ExpansionExtensions.DisplaceObjects(originMovingPoint, dx, dy, otherObjects);
                // Set as soon as any shift is applied, telling the caller that the container's
                // contents have moved.
                hasExpandedLoop = true;
            }

            return hasExpandedLoop;
        }

        /// <summary>
        /// Along each chosen axis the shift equals the overlap size and points away from the moving
        /// object. An overlap 30 wide, with the moving middle at X 200 and the other at X 150,
        /// gives dx = -30, so objects left of X 200 move left by 30. Equal middles give a positive
        /// shift.
        /// </summary>
        private void GetOptimalDisplacement(Bounds overlapRectangle, Location movingMiddle,
            Location overlappingMiddle, IDisplacementStrategy displacementStrategy, out int dx, out int dy)
        {
            var displacement = displacementStrategy.GetDisplacement(Flow);
            var displacesHorizontally = displacement == Displacement.Horizontally || displacement == Displacement.Both;
            dx = displacesHorizontally
                ? movingMiddle.X > overlappingMiddle.X ? -overlapRectangle.Width : overlapRectangle.Width
                : 0;
            var displacesVertically = displacement == Displacement.Vertically || displacement == Displacement.Both;
            dy = displacesVertically
                ? movingMiddle.Y > overlappingMiddle.Y ? -overlapRectangle.Height : overlapRectangle.Height
                : 0;
        }
    }
}
