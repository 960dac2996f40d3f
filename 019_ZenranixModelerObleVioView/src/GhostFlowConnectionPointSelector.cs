/*
 * Picks which connection point on the origin object a ghost suggestion flow should use, preferring
 * to continue an existing flow straight through the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
	[Service]
	public class GhostFlowConnectionPointSelector : IGhostFlowConnectionPointSelector
	{
		public IConnectionPoint? GetConnectionPoint(GhostSuggestionPoint suggestionPoint)
		{
			// The Bottom, Top, Left, Right order breaks ties in both passes below.
			var originConnectionPoints = SortConnectionPoints(suggestionPoint.OriginObject.GetConnectionPoints());
			foreach (var connectionPoint in originConnectionPoints)
			{
				// First throws unless the opposite side of every point is also among the origin's
				// points.
				var oppositeConnectionPoint = originConnectionPoints.First(
					x => x.Side == ConnectionPoint.OppositeSide(connectionPoint.Side));

				// For example, if a flow enters at Top and the Bottom point is free, Bottom is
				// chosen.
				if (oppositeConnectionPoint.HasIncomingFlow() && IsConnectionPointFree(connectionPoint))
				{
					return connectionPoint;
				}
			}

			// Otherwise the first free point in sort order is used, or null if every point already
			// has a flow.
			return originConnectionPoints.FirstOrDefault(IsConnectionPointFree);
		}

		private bool IsConnectionPointFree(IConnectionPoint connectionPoint) =>
			!connectionPoint.HasIncomingFlow() && !connectionPoint.HasOutgoingFlow();

		private IReadOnlyList<IConnectionPoint> SortConnectionPoints(IEnumerable<IConnectionPoint> connectionPoints) =>
			connectionPoints.OrderBy(
					x =>
					{
						switch (x.Side)
						{
							case ConnectionPoint.ConnectionSide.Left:
								return 3;
							case ConnectionPoint.ConnectionSide.Top:
								return 2;
							case ConnectionPoint.ConnectionSide.Right:
								return 4;
							case ConnectionPoint.ConnectionSide.Bottom:
								return 1;
							default:
								throw new ArgumentOutOfRangeException();
						}
					})
				.ToList();
	}
}
