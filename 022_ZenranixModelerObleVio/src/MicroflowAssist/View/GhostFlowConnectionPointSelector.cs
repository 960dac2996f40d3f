/*
 * Chooses the connection point of the origin object that a suggested flow should leave from.
 * Points are ranked right, bottom, top, left. The first free point whose opposite side has an
 * incoming flow wins, so the new flow continues straight through the object; otherwise the first
 * free point in rank order is used, or null if none is free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.EditStates;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	[Service]
	public class GhostFlowConnectionPointSelector : IGhostFlowConnectionPointSelector
	{
		public IConnectionPoint GetConnectionPoint(GhostSuggestionPoint suggestionPoint)
		{
			IReadOnlyList<IConnectionPoint> sortedConnectionPoints = SortConnectionPoints(suggestionPoint.OriginObject.GetConnectionPoints());

			foreach (IConnectionPoint connectionPoint in sortedConnectionPoints)
			{
				// True when the opposite point has an incoming flow; for a Right candidate the
				// Left point is checked. First throws if no point has that side.
				bool isInputFlowSideFree = sortedConnectionPoints.First(x => x.Side == ConnectionPoint.OppositeSide(connectionPoint.Side)).HasIncomingFlow();
				if (isInputFlowSideFree && IsConnectionPointFree(connectionPoint))
				{
					return connectionPoint;
				}
			}

			// Fallback when no free point faces an incoming flow; null when every point has a
			// flow.
			return sortedConnectionPoints.FirstOrDefault(IsConnectionPointFree);
		}

		private bool IsConnectionPointFree(IConnectionPoint connectionPoint)
		{
			return !connectionPoint.HasIncomingFlow() && !connectionPoint.HasOutgoingFlow();
		}

		private IReadOnlyList<IConnectionPoint> SortConnectionPoints(IEnumerable<IConnectionPoint> connectionPoints)
		{
			// Lower keys come first and OrderBy is stable, so points on the same side keep their
			// order; an unknown side throws.
			return connectionPoints.OrderBy(x =>
			{
				switch (x.Side)
				{
					case ConnectionPoint.ConnectionSide.Top:
						return 3;
					case ConnectionPoint.ConnectionSide.Bottom:
						return 2;
					case ConnectionPoint.ConnectionSide.Left:
						return 4;
					case ConnectionPoint.ConnectionSide.Right:
						return 1;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}).ToList();
		}
	}
}
