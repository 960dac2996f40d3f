/*
 * Re-attaches one end of an existing flow by dragging it. The constructor wraps the dragged end
 * and the opposite end in FlowEnd helpers, so the rest of the code treats origin and destination
 * alike. PerformAction moves the dragged end to the connection point nearest the mouse, unless
 * that point is on the object that holds the fixed end. Paint highlights the found point or, when
 * there is none, draws a dotted line from the fixed end to the mouse.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	internal class DragFlowConnectionState : UndoTransactionStateBase
	{
		private readonly Flow flow;
		private readonly FlowEndPoint endPoint;

		private readonly FlowEnd dragEnd;
		private readonly FlowEnd fixedEnd;

		/// <summary>
		/// The last lookup result; PerformAction sets it and Paint reads it to choose between the
		/// highlight and the dotted line.
		/// </summary>
		private IMicroflowObject newObject;
		private int newConnectionIndex;

		public DragFlowConnectionState(IMicroflowEditor editor, Point mouse, Flow flow, FlowEndPoint endPoint, IKeysPressedProvider keysPressedProvider)
			: base(editor, mouse, keysPressedProvider)
		{
			this.flow = flow;
			this.endPoint = endPoint;
			this.dragEnd = new FlowEnd(flow, endPoint);
			// The fixed end is always the opposite of the dragged one.
			this.fixedEnd = new FlowEnd(flow, endPoint == FlowEndPoint.Origin ? FlowEndPoint.Destination : FlowEndPoint.Origin);
		}

		protected override string UndoDescription => "change " + endPoint.ToLowerString() + " of flow";

		protected override void PerformAction()
		{
			Editor.View.FindNearestConnection(out newObject, out newConnectionIndex, Mouse);

			// Without a nearby point, or with one on the fixed end's object, the dragged end keeps
			// its current attachment.
			if (newObject != null && fixedEnd.Object != newObject)
			{
				dragEnd.SetEnd(newObject, newConnectionIndex);
			}
		}

		internal override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			Point sourcePoint = fixedEnd.ConnectionPoint;
			Point targetPoint = Mouse;

			Editor.View.DrawConnectionPoints(graphics, ObjectCollection, flow, endPoint);
			if (newObject != null && fixedEnd.Object != newObject)
			{
				newObject.DrawConnectionPoint(graphics, newConnectionIndex, true, ZoomPercentage);
			}
			else
			{
				MicroflowView.DrawDottedLine(graphics, sourcePoint, targetPoint);
			}
		}

		/// <summary>
		/// A view of one flow end that maps reads and writes to either the origin or the
		/// destination members of the flow.
		/// </summary>
		private class FlowEnd
		{
			private readonly Flow flow;
			private readonly FlowEndPoint endPoint;

			public FlowEnd(Flow flow, FlowEndPoint endPoint)
			{
				this.flow = flow;
				this.endPoint = endPoint;
			}

			public Point ConnectionPoint => (Point)(endPoint == FlowEndPoint.Origin ? flow.OriginConnectionPoint : flow.DestinationConnectionPoint);
			public IMicroflowObject Object => endPoint == FlowEndPoint.Origin ? flow.Origin : flow.Destination;

			public void SetEnd(IMicroflowObject newObject, int newConnectionIndex)
			{
				if (endPoint == FlowEndPoint.Origin)
				{
					flow.SetOrigin(newObject, newConnectionIndex);
				}
				else
				{
					flow.SetDestination(newObject, newConnectionIndex);
				}
			}

		}
	}
}
