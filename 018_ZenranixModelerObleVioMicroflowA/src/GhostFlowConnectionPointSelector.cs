/*
 * Picks which connection point of a ghost suggestion's origin object a new flow should leave from.
 * Points are ranked right, top, left, bottom. The first free point whose opposite side already has
 * an incoming flow wins, so the new flow continues in line with the one coming in. Otherwise the
 * first free point in rank order is used, or null when every point is in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using static Zenranix.Modeler.Microflows.ConnectionPoint;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    public class GhostFlowConnectionPointSelector : IGhostFlowConnectionPointSelector
    {
        public IConnectionPoint GetConnectionPoint(GhostSuggestionPoint suggestionPoint)
        {
            IReadOnlyList<IConnectionPoint> connectionPoints = SortConnectionPoints(suggestionPoint.OriginObject.GetConnectionPoints());

            foreach (IConnectionPoint connectionPoint in connectionPoints)
            {
                // First throws if no point exists on the opposite side, so the loop needs the
                // origin object to have a point on each side it checks.
                bool hasIncomingFlowOnOppositeSide = connectionPoints.First(x => x.Side == OppositeSide(connectionPoint.Side)).HasIncomingFlow();
                if (hasIncomingFlowOnOppositeSide && IsConnectionPointFree(connectionPoint))
                {
                    return connectionPoint;
                }
            }

            return connectionPoints.FirstOrDefault(IsConnectionPointFree);
        }

        private bool IsConnectionPointFree(IConnectionPoint connectionPoint) => !connectionPoint.HasIncomingFlow() && !connectionPoint.HasOutgoingFlow();

        private IReadOnlyList<IConnectionPoint> SortConnectionPoints(IEnumerable<IConnectionPoint> connectionPoints) =>
            connectionPoints
                .OrderBy(x =>
                {
                    switch (x.Side)
                    {
                        case ConnectionSide.LEFT:
                            return 3;
                        case ConnectionSide.TOP:
                            return 2;
                        case ConnectionSide.BOTTOM:
                            return 4;
                        case ConnectionSide.RIGHT:
                            return 1;
                        default:
                            // Any side other than the four ranked ones throws while sorting.
                            throw new ArgumentOutOfRangeException();
                    }
                })
                .ToList();
    }
}
