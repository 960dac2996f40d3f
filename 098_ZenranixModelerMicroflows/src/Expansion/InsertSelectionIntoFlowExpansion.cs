/*
 * Entry point for dropping one or several objects onto a sequence flow. It records the flow,
 * checks that the drop is allowed and pushes surrounding objects aside along the direction of the
 * flow. A single object goes through DoExpand, while a group is handled as one combined rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.Microflows.Expansion
{
    public class InsertSelectionIntoFlowExpansion : InsertIntoFlowExpansionBase
    {
        public void Expand(List<MicroflowObject> draggedObjects, SequenceFlow flow, Location location)
        {
            Flow = flow;
            // An empty list takes the group path, where CanInsertIntoFlow returns false, so
            // nothing happens.
            if (draggedObjects.Count == 1)
            {
                var singleDraggedObject = draggedObjects.Single();
                if (Microflows.Expansion.ExpansionExtensions.CanInsertIntoFlow(singleDraggedObject, Flow))
                {
                    DoExpand(singleDraggedObject, new DirectionOfFlowDisplacement());
                }
            }
            else
            {
                if (Microflows.Expansion.ExpansionExtensions.CanInsertIntoFlow(draggedObjects, Flow))
                {
                    ExpandForGroup(draggedObjects, new DirectionOfFlowDisplacement(), location);
                }
            }
        }

        private void ExpandForGroup(List<MicroflowObject> movingObjects,
            IDisplacementStrategy displacementStrategy, Location location)
        {
            // The union of all dragged bounds, inflated by FLOW_DEFAULT_LENGTH, so that the group
            // is displaced as one block.
            var allDraggedObjectBounds = Bounds
                .Union(movingObjects.Select(x => x.GetBounds())
                    .ToArray()).Inflate(ExpansionExtensions.FLOW_DEFAULT_LENGTH, ExpansionExtensions.FLOW_DEFAULT_LENGTH);
            // The container comes from the dragged object under the cursor. If no dragged object
            // contains the location, otherObjects is empty, Displace finds no overlap, and no loop
            // grows.
            var objectUnderDragCursor = movingObjects.FirstOrDefault(obj => obj.GetBounds().Contains(location));
            var otherObjects = objectUnderDragCursor?.Container.Objects.Except(movingObjects).ToArray() ?? System.Array.Empty<MicroflowObject>();
            // The cursor location, rather than the group's middle, is the origin that decides
            // which side each neighbour is pushed to.
            if (Displace(location, displacementStrategy,
                otherObjects, allDraggedObjectBounds))
            {
                if (objectUnderDragCursor?.Container.Container is LoopedActivity loop)
                {
                    LoopExpander.Expand(loop);
                }
            }
        }
    }
}
