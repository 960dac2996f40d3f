/*
 * Holds the checks that decide whether dragged objects may be dropped into a sequence flow, and
 * the routine that shifts objects lying on one side of a point. The expansion classes and
 * LoopExpander use that routine to make room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Expansion
{
    public static class ExpansionExtensions
    {
        private const int EXPANSION_MARGIN = 14;
        /// <summary>
        /// Distance used to inflate moved bounds before looking for overlaps, so neighbours this
        /// close also count as in the way.
        /// </summary>
        public const int FLOW_DEFAULT_LENGTH = 70;

        /// <summary>
        /// A single object fits a flow only if it is neither end of that flow and accepts the flow
        /// both as incoming and as outgoing.
        /// </summary>
        public static bool CanInsertIntoFlow(MicroflowObject draggedObject, SequenceFlow flow)
        {
            if (flow == null)
            {
                return false;
            }

            var isOriginOrDestination = draggedObject == flow.Origin || draggedObject == flow.Destination;
            var acceptsIncomingAndOutgoingFlows = draggedObject.AcceptsIncomingFlow(flow) && draggedObject.AcceptsOutgoingFlow(flow);
            return !isOriginOrDestination && acceptsIncomingAndOutgoingFlows;
        }
        
        /// <summary>
        /// In a group, one member may accept the incoming side and another the outgoing side. The
        /// group is refused if it contains either end of the flow, and an empty list yields false.
        /// </summary>
        public static bool CanInsertIntoFlow(IReadOnlyList<MicroflowObject> draggedObjects, SequenceFlow flow)
        {
            if (flow == null)
            {
                return false;
            }

            var flowHasDraggedItemAsOriginOrDestination = draggedObjects.Contains(flow.Origin) || draggedObjects.Contains(flow.Destination);
            var acceptsIncomingAndOutgoingFlows = draggedObjects.Any(o => o.AcceptsIncomingFlow(flow))
                && draggedObjects.Any(o => o.AcceptsOutgoingFlow(flow));
            return !flowHasDraggedItemAsOriginOrDestination && acceptsIncomingAndOutgoingFlows;
        }

        /// <summary>
        /// Moves each object whose middle lies on the pushed side of origin. With dx 20 and origin
        /// X 100, an object centred at X 100 or more moves right by 20, while one at 99 stays. A
        /// negative dx moves objects left of origin. The X and Y axes are handled independently.
        /// </summary>
        internal static void DisplaceObjects(Location origin, int dx, int dy,
            IReadOnlyList<IMicroflowObject> objectsToDisplace)
        {
            foreach (var o in objectsToDisplace)
            {
                var otherMiddlePoint = o.GetMiddlePoint();
                if (dx > 0 && otherMiddlePoint.X >= origin.X || dx < 0 && otherMiddlePoint.X < origin.X)
                {
                    o.SetMiddlePoint(o.GetMiddlePoint() + new Dimensions(dx, 0));
                }

                if (dy > 0 && otherMiddlePoint.Y >= origin.Y || dy < 0 && otherMiddlePoint.Y < origin.Y)
                {
                    o.SetMiddlePoint(o.GetMiddlePoint() + new Dimensions(0, dy));
                }
            }
        }
    }
}
