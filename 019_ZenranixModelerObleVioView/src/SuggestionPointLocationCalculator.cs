/*
 * Computes on-canvas positions for suggestion points in a microflow. CalculateLocations wraps
 * every microflow object in margin-padded rectangles and places each point according to its
 * concrete type. Points that get no location are dropped. Flow points sit at the flow's midpoint,
 * lifted above a case label when there is one; loop points sit at the loop's middle. Ghost points
 * ask the connection point selector for a side and extend a default-length flow from it. That flow
 * is then shortened against sibling objects and the enclosing container by a side-specific
 * ConflictLocationResolver.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.ObleVio.View.Analytics;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.ObleVio.View
{
    [Service]
    public class SuggestionPointLocationCalculator : ISuggestionPointLocationCalculator
    {
        /// <summary>
        /// Chooses the side and point each ghost flow starts from. A null result means the ghost
        /// point is not shown.
        /// </summary>
        private readonly IGhostFlowConnectionPointSelector connectionPointSelector;

        /// <summary>
        /// Margin size given to every MicroflowObjectRectangles. Ghost flows stop at this padded
        /// area rather than at the object's own edge.
        /// </summary>
        public const int OBJECT_RECTANGLE_MARGIN_SIZE = 50;

        /// <summary>
        /// A ghost flow shorter than this, after conflict resolution, is collapsed onto its start
        /// point.
        /// </summary>
        public const int MINIMUM_GHOST_FLOW_LENGTH = 30;

        public SuggestionPointLocationCalculator(
            IGhostFlowConnectionPointSelector connectionPointSelector)
        {
            this.connectionPointSelector = connectionPointSelector;
        }

        public Dictionary<ISuggestionPoint, SuggestionPointLocation> CalculateLocations(
            IReadOnlyList<ISuggestionPoint> suggestionPoints,
            IMicroflowBase microflow)
        {
            // The rectangles are built once per call and shared by every ghost point's conflict
            // checks.
            var allMicroflowObjects = microflow.GetAllStorageObjects<IMicroflowObject>();
            var allMicroflowObjectRectangles = allMicroflowObjects
                .Select(x => new MicroflowObjectRectangles(x, OBJECT_RECTANGLE_MARGIN_SIZE)).ToList();

            // Only ghost points can get a null location, when no connection point is found. The
            // Where drops them, so the result may hold fewer entries than the input.
            var suggestionPointsWithLocation = suggestionPoints
                .Select(x => new {SuggestionPoint = x, Location = CalculateSuggestionPointLocation(x, allMicroflowObjectRectangles)})
                .Where(x => x.Location != null);

            // ToDictionary throws if the same suggestion point appears twice in the input.
            return suggestionPointsWithLocation.ToDictionary(x => x.SuggestionPoint, x => x.Location);
        }

        private SuggestionPointLocation CalculateSuggestionPointLocation(ISuggestionPoint suggestionPoint, IReadOnlyList<MicroflowObjectRectangles> allMicroflowObjectRectangles)
        {
            // Dispatch is by concrete type. Any other ISuggestionPoint implementation throws
            // instead of being skipped.
            switch (suggestionPoint)
            {
                case SequenceFlowSuggestionPoint flowSuggestionPoint:
                    return GetFlowAdjustedMiddlePoint(flowSuggestionPoint);
                case LoopSuggestionPoint loopSuggestionPoint:
                    return GetLoopAdjustedMiddlePoint(loopSuggestionPoint);
                case GhostSuggestionPoint ghostSuggestionPoint:
                    return CalculateGhostSuggestionPointLocation(ghostSuggestionPoint, allMicroflowObjectRectangles);
                default:
                    throw new ArgumentException("Unknown suggestionPoint type");
            }
        }

        private SuggestionPointLocation CalculateGhostSuggestionPointLocation(GhostSuggestionPoint ghostSuggestionPoint, IReadOnlyList<MicroflowObjectRectangles> allMicroflowObjectRectangles)
        {
            var ghostOriginObject = ghostSuggestionPoint.OriginObject;

            // The selected connection point also fixes the direction of the ghost flow through its
            // Side.
            var connectionPointForSuggestion = connectionPointSelector.GetConnectionPoint(ghostSuggestionPoint);

            if (connectionPointForSuggestion == null)
            {
                return null;
            }

            // Keeps only objects at the same nesting level as the origin, meaning those with the
            // same container of container. The origin itself is left out so it cannot block its
            // own flow.
            var otherObjectRectangles = allMicroflowObjectRectangles
                .Where(x => x.MicroflowObject != ghostOriginObject && x.MicroflowObject.Container.Container == ghostOriginObject.Container.Container)
                .ToList();

            // This is the enclosing object, such as a loop, if it is itself a microflow object. It
            // is null when the origin sits at the top level, and then the container boundary check
            // is skipped.
            var containerMicroflow = allMicroflowObjectRectangles
                .FirstOrDefault(x => x.MicroflowObject == ghostOriginObject.Container.Container);

            // Each side projects the end point FLOW_DEFAULT_LENGTH away from the start, in the
            // side's direction: right adds to X, left subtracts from X, bottom adds to Y, top
            // subtracts from Y.
            switch (connectionPointForSuggestion.Side)
            {
                case ConnectionPoint.ConnectionSide.right:
                {
                    var conflictLocationResolver = new RightConnectionConflictLocationResolver();
                    var ghostStart = connectionPointForSuggestion.Point;
                    var ghostEnd = ghostStart + new Size(ExpansionExtensions.FLOW_DEFAULT_LENGTH, 0);
                    return CalculateGhostSuggestionPointLocation(otherObjectRectangles, ghostStart, ghostEnd, conflictLocationResolver, containerMicroflow, connectionPointForSuggestion);
                }
                case ConnectionPoint.ConnectionSide.bottom:
                {
                    var conflictLocationResolver = new BottomConnectionConflictLocationResolver();
                    var ghostStart = connectionPointForSuggestion.Point;
                    var ghostEnd = ghostStart + new Size(0, ExpansionExtensions.FLOW_DEFAULT_LENGTH);
                    return CalculateGhostSuggestionPointLocation(otherObjectRectangles, ghostStart, ghostEnd, conflictLocationResolver, containerMicroflow, connectionPointForSuggestion);
                }
                case ConnectionPoint.ConnectionSide.left:
                {
                    var conflictLocationResolver = new LeftConnectionConflictLocationResolver();
                    var ghostStart = connectionPointForSuggestion.Point;
                    var ghostEnd = ghostStart + new Size(-ExpansionExtensions.FLOW_DEFAULT_LENGTH, 0);
                    return CalculateGhostSuggestionPointLocation(otherObjectRectangles, ghostStart, ghostEnd, conflictLocationResolver, containerMicroflow, connectionPointForSuggestion);
                }
                // Any side other than right, bottom or left is handled as top.
                default:
                {
                    var conflictLocationResolver = new TopConnectionConflictLocationResolver();
                    var ghostStart = connectionPointForSuggestion.Point;
                    var ghostEnd = ghostStart + new Size(0, -ExpansionExtensions.FLOW_DEFAULT_LENGTH);
                    return CalculateGhostSuggestionPointLocation(otherObjectRectangles, ghostStart, ghostEnd, conflictLocationResolver, containerMicroflow, connectionPointForSuggestion);
                }
            }
        }

        private static SuggestionPointLocation CalculateGhostSuggestionPointLocation(
            List<MicroflowObjectRectangles> otherMicroflowObjectRectangles,
            Location ghostStart,
            Location ghostEnd,
            ConflictLocationResolver conflictResolver,
            MicroflowObjectRectangles containerRectangles,
            IConnectionPoint connectionPoint)
        {
            // Every sibling gives its own candidate end point. The resolver's VariableCoordinate
            // sorts them, and the lowest value wins. For the top resolver that value is -Y, so the
            // candidate with the largest Y, nearest the start, is chosen.
            if (otherMicroflowObjectRectangles.Any())
            {
                ghostEnd = otherMicroflowObjectRectangles
                    .Select(x => conflictResolver.FindNonConflictingLocation(ghostStart, ghostEnd, x))
                    .OrderBy(conflictResolver.VariableCoordinate)
                    .First();
            }

            // The container clamp runs after the sibling step, so the flow cannot cross the
            // enclosing object's edge even when no sibling is in the way.
            if (containerRectangles != null)
            {
                ghostEnd = conflictResolver.FindNonConflictingLocationWithinContainerBoundary(ghostStart, ghostEnd, containerRectangles);
            }

            // For example, if conflicts leave the end 20 units from the start, 20 is less than 30,
            // so the suggestion is placed at the start point itself.
            if (ghostStart.ToPoint().GetDistance(ghostEnd.ToPoint()) < MINIMUM_GHOST_FLOW_LENGTH)
            {
                ghostEnd = ghostStart; // Ghost flow is too short: move it to the start of the flow instead
            }

            return new SuggestionPointLocation(ghostEnd, connectionPoint);
        }

        /// <summary>
        /// The caption font height is computed once, on first use, and reused for every case label.
        /// </summary>
        private static readonly Lazy<float> microflowObjectFontHeight = new Lazy<float>(MicroflowObject.CaptionFont.GetHeight);

        private static SuggestionPointLocation GetLoopAdjustedMiddlePoint(LoopSuggestionPoint loopSuggestionPoint)
        {
            // Loop points carry no connection point and are centred on the loop object.
            return new SuggestionPointLocation(loopSuggestionPoint.OriginObject.GetMiddlePoint(), null);
        }

        private static SuggestionPointLocation GetFlowAdjustedMiddlePoint(SequenceFlowSuggestionPoint flowSuggestionPoint)
        {
            var flowMiddlePoint = flowSuggestionPoint.SequenceFlow.GetMiddlePoint();

            // Flows without a case value have no label, so the plain midpoint is used.
            if (flowSuggestionPoint.SequenceFlow.CaseValue is NoCase)
            {
                return new SuggestionPointLocation(flowMiddlePoint, null);
            }

            // A label rectangle 1 wide and one caption line tall, placed at the midpoint, is
            // enough to find the label's top edge.
            var labelRectangle = SequenceFlow.GetLabelRectangle(flowMiddlePoint,
                new SizeF(1, microflowObjectFontHeight.Value));

            // Placing the point 5 units above the label top keeps the suggestion icon off the case
            // label text.
            return new SuggestionPointLocation(new Location(flowMiddlePoint.X, labelRectangle.Top - 5), null);
        }
    }
}
