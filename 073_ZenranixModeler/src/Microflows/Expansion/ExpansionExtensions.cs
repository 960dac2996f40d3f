/*
 * Supplies expansion helpers that test whether an object may go into a flow, find the flow under a
 * drop, and shift objects lying past a given line.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Expansion
{
	public static class ExpansionExtensions
	{
		/// <summary>
		/// This is fourteen grid steps, also used as the margin kept around an inserted object.
		/// </summary>
		public static readonly int FLOW_DEFAULT_LENGTH = (Util.GridSize * DRAG_OBJECT_MARGIN);
		private const int DRAG_OBJECT_MARGIN = 14;

		internal static bool CanInsertIntoFlow(this MicroflowObject obj, IList<MicroflowObject> draggedObjects, SequenceFlow flow)
		{
			// Rejects a flow whose origin or destination is among the dragged objects, or one the
			// object cannot take as both its incoming and its outgoing flow.
			return flow != null && obj.AcceptsIncomingFlow(flow) && obj.AcceptsOutgoingFlow(flow) && !draggedObjects.Contains(flow.Origin) && !draggedObjects.Contains(flow.Destination);
		}

		internal static SequenceFlow FindSequenceFlow(this MicroflowBase microflow, MicroflowObject obj, Point location)
		{
			// A dragged loop ignores its own internal flows, so it is not matched against one of
			// them.
			var flowsToIgnore = (obj as Loops.LoopedActivity)?.GetInternalFlows();
			return microflow.FindClosestFlowAt(obj.GetRectangle(), location, flowsToIgnore) as SequenceFlow;
		}

		internal static void DisplaceObjects(Point origin, int dx, int dy, List<IMicroflowObject> objectsToDisplace)
		{
			foreach (var obj in objectsToDisplace)
			{
				var objectMiddlePoint = obj.GetMiddlePoint();
				// Both tests use the middle point read before any move: with origin X 100, dx 30
				// moves an object at X 100 to 130 and leaves one at 90, while dx -30 moves the one
				// at 90 to 60 and leaves the one at 100.
				if (dx > 0 && objectMiddlePoint.X >= origin.X || dx < 0 && objectMiddlePoint.X < origin.X)
				{
					obj.SetMiddlePoint(obj.GetMiddlePoint() + new Size(dx, 0));
				}
				if (dy > 0 && objectMiddlePoint.Y >= origin.Y || dy < 0 && objectMiddlePoint.Y < origin.Y)
				{
					obj.SetMiddlePoint(obj.GetMiddlePoint() + new Size(0, dy));
				}
			}
		}
	}
}
