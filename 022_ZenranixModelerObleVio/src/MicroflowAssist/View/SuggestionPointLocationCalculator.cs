/*
 * Computes where each suggestion point indicator is drawn in a microflow. Sequence flow points sit
 * at the flow's middle, lifted above its case label when it has one, and loop points sit at the
 * origin object's middle. A ghost point takes the end of a short imagined flow from the selector's
 * connection point. That flow is shortened to avoid other objects and the enclosing container,
 * then pushed sideways if it becomes too short. Points that get no location are left out of the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    public class SuggestionPointLocationCalculator : ISuggestionPointLocationCalculator
    {
        /// <summary>
        /// Caption font height is measured once, on first use, and reused for every labelled flow.
        /// </summary>
        private static readonly Lazy<float> microflowObjectFontHeight = 
            new Lazy<float>(MicroflowObject.CaptionFont.GetHeight);

        private readonly IGhostFlowConnectionPointSelector connectionPointSelector;

        /// <summary>
        /// Margin given to MicroflowObjectRectangles around every object when ghost flow conflicts
        /// are checked.
        /// </summary>
        public const int OBJECT_RECTANGLE_MARGIN_SIZE = 50;
        /// <summary>
        /// A ghost flow shorter than this distance gets its indicator moved sideways instead.
        /// </summary>
        public const int MINIMUM_GHOST_FLOW_LENGTH = 30;
        /// <summary>
        /// Size of that sideways move.
        /// </summary>
        public const int LB_INDICATOR_MOVE_SIZE = 15;

        public SuggestionPointLocationCalculator(IGhostFlowConnectionPointSelector connectionPointSelector)
        {
            this.connectionPointSelector = connectionPointSelector;
        }

        public Dictionary<ISuggestionPoint, SuggestionPointLocation> CalculateLocations(IReadOnlyList<ISuggestionPoint> suggestionPoints, IMicroflowBase microflow)
        {
            // Object rectangles are built once per call and shared by all ghost points.
            var allMicroflowObjects = microflow.GetAllStorageObjects<IMicroflowObject>();
            var allMicroflowObjectRectangles = allMicroflowObjects.Select(x => new MicroflowObjectRectangles(x, OBJECT_RECTANGLE_MARGIN_SIZE)).ToList();
            // Ghost points without a connection point produce null and are dropped. ToDictionary
            // throws on a repeated suggestion point, so each point must appear once.
            return suggestionPoints
                .Select(x => new { SuggestionPoint = x, Location = CalculateSuggestionPointLocation(x, allMicroflowObjectRectangles) })
                .Where(x => x.Location != null)
                .ToDictionary(x => x.SuggestionPoint, x => x.Location);
        }

        SuggestionPointLocation CalculateSuggestionPointLocation(ISuggestionPoint suggestionPoint, IReadOnlyList<MicroflowObjectRectangles> allMicroflowObjectRectangles)
        {
            switch (suggestionPoint)
            {
                case SequenceFlowSuggestionPoint flowSuggestionPoint:
                    return GetFlowAdjustedMiddlePoint(flowSuggestionPoint);
                case LoopSuggestionPoint loopSuggestionPoint:
                    return GetLoopAdjustedMiddlePoint(loopSuggestionPoint);
                case GhostSuggestionPoint ghostSuggestionPoint:
                    return CalculateGhostSuggestionPointLocation(ghostSuggestionPoint, allMicroflowObjectRectangles);
                default:
                    // Any other suggestion point type throws ArgumentException, which aborts the
                    // whole CalculateLocations call.
                    throw new ArgumentException("Unknown suggestionPoint type");
            }
        }

        private SuggestionPointLocation CalculateGhostSuggestionPointLocation(GhostSuggestionPoint ghostSuggestionPoint, IReadOnlyList<MicroflowObjectRectangles> allMicroflowObjectRectangles)
        {
            var ghostOriginObject = ghostSuggestionPoint.OriginObject;

            var connectionPoint = connectionPointSelector.GetConnectionPoint(ghostSuggestionPoint);

            if (connectionPoint == null)
            {
                return null;
            }

            // Only objects at the origin's nesting level can block the flow: those sharing its
            // Container.Container, excluding the origin itself.
            var otherMicroflowObjectRectangles = allMicroflowObjectRectangles
                .Where(x => x.MicroflowObject != ghostOriginObject && x.MicroflowObject.Container.Container == ghostOriginObject.Container.Container)
                .ToList();

            // If the origin's Container.Container is itself a microflow object, it bounds the
            // flow. Otherwise this is null and no boundary applies.
            var containerRectangles = allMicroflowObjectRectangles
                .FirstOrDefault(x => x.MicroflowObject == ghostOriginObject.Container.Container);

            // Each side extends FLOW_DEFAULT_LENGTH outward from the connection point in screen
            // coordinates, where y grows downward, so Top subtracts from Y and Left subtracts from
            // X. Any side other than Right, Bottom and Left is handled as Top.
            switch (connectionPoint.Side)
            {
                case ConnectionPoint.ConnectionSide.Right:
                    var rightConflictResolver = new RightConnectionConflictLocationResolver();
                    var rightGhostStart = connectionPoint.Point; 
                    var rightGhostEnd = rightGhostStart + new Size(ExpansionExtensions.FLOW_DEFAULT_LENGTH, 0); 
                    return CalculateGhostSuggestionPointLocation(otherMicroflowObjectRectangles, rightGhostStart, rightGhostEnd, rightConflictResolver, containerRectangles, connectionPoint);
                case ConnectionPoint.ConnectionSide.Bottom:
                    var bottomConflictResolver = new BottomConnectionConflictLocationResolver();
                    var bottomGhostStart = connectionPoint.Point;
                    var bottomGhostEnd = bottomGhostStart + new Size(0, ExpansionExtensions.FLOW_DEFAULT_LENGTH);
                    return CalculateGhostSuggestionPointLocation(otherMicroflowObjectRectangles, bottomGhostStart, bottomGhostEnd, bottomConflictResolver, containerRectangles, connectionPoint);
                case ConnectionPoint.ConnectionSide.Left:
                    var leftConflictResolver = new LeftConnectionConflictLocationResolver();
                    var leftGhostStart = connectionPoint.Point;
                    var leftGhostEnd = leftGhostStart + new Size(-ExpansionExtensions.FLOW_DEFAULT_LENGTH, 0);
                    return CalculateGhostSuggestionPointLocation(otherMicroflowObjectRectangles, leftGhostStart, leftGhostEnd, leftConflictResolver, containerRectangles, connectionPoint);
                default:
                    var topConflictResolver = new TopConnectionConflictLocationResolver();
                    var topGhostStart = connectionPoint.Point;
                    var topGhostEnd = topGhostStart + new Size(0, -ExpansionExtensions.FLOW_DEFAULT_LENGTH);
                    return CalculateGhostSuggestionPointLocation(otherMicroflowObjectRectangles, topGhostStart, topGhostEnd, topConflictResolver, containerRectangles, connectionPoint);
            }
        }

        private static SuggestionPointLocation CalculateGhostSuggestionPointLocation(List<MicroflowObjectRectangles> otherMicroflowObjectRectangles, Location ghostStart, Location ghostEnd, ConflictLocationResolver conflictResolver, MicroflowObjectRectangles containerRectangles, IConnectionPoint connectionPoint)
        {
            // Each other object proposes an end point through the resolver, and the proposal with
            // the smallest VariableCoordinate wins. For the top resolver this is the largest Y,
            // which is the proposal nearest the start.
            if (otherMicroflowObjectRectangles.Any())
            {
                ghostEnd = otherMicroflowObjectRectangles
                    .Select(otherObject => conflictResolver.FindNonConflictingLocation(ghostStart, ghostEnd, otherObject))
                    .OrderBy(conflictResolver.VariableCoordinate)
                    .First();
            }

            // The container clamp runs after the object clamp, so it is applied to the end point
            // the objects already chose.
            if (containerRectangles != null)
            {
                ghostEnd = conflictResolver.FindNonConflictingLocationWithinContainerBoundary(ghostStart, ghostEnd, containerRectangles);
            }

            // Example for a top connection at (100,200): an obstacle whose margin bottom is 185
            // ends the flow at (100,185), only 15 long, so the end moves to (115,200). Vertical
            // flows shift right by LB_INDICATOR_MOVE_SIZE, and horizontal ones shift up by it.
            if (PointUtil.GetDistance((Point)ghostStart, (Point)ghostEnd) < MINIMUM_GHOST_FLOW_LENGTH)
            {
                if (conflictResolver is BottomConnectionConflictLocationResolver
                    || conflictResolver is TopConnectionConflictLocationResolver)
                {
                    ghostEnd = new Location(ghostStart.X + LB_INDICATOR_MOVE_SIZE, ghostStart.Y);
                }
                else
                {
                    ghostEnd = new Location(ghostStart.X, ghostStart.Y - LB_INDICATOR_MOVE_SIZE);
                }
            }

            return new SuggestionPointLocation(ghostEnd, connectionPoint);
        }

        static SuggestionPointLocation GetLoopAdjustedMiddlePoint(LoopSuggestionPoint loopSuggestionPoint)
        {
            // Loop points get no connection point; the indicator sits at the origin object's
            // middle.
            return new SuggestionPointLocation(loopSuggestionPoint.OriginObject.GetMiddlePoint(), null);
        }

        static SuggestionPointLocation GetFlowAdjustedMiddlePoint(SequenceFlowSuggestionPoint flowSuggestionPoint)
        {
            var flowMiddlePoint = flowSuggestionPoint.SequenceFlow.GetMiddlePoint();

            // Without a case value there is no label to avoid, so the plain middle point is used.
            if (flowSuggestionPoint.SequenceFlow.CaseValue is NoCase)
            {
                return new SuggestionPointLocation(flowMiddlePoint, null);
            }

            // Only the label rectangle's top edge is used, so a width of 1 is enough. The
            // indicator goes 5 pixels above that edge.
            var flowLabelRectangle = SequenceFlow.GetLabelRectangle(flowMiddlePoint, new SizeF(1, microflowObjectFontHeight.Value));
            return new SuggestionPointLocation(new Location(flowMiddlePoint.X, flowLabelRectangle.Top - 5), null);
        }
    }
}
