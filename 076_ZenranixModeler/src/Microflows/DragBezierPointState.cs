/*
 * Lets the user drag one bezier handle of a flow inside an undo transaction. PerformAction stores
 * the grid mouse position as a vector relative to the connection point of the chosen end, and
 * Paint draws that handle highlighted.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	internal class DragBezierPointState : UndoTransactionStateBase
	{
		private readonly Flow flow;
		private readonly FlowEndPoint endPoint;

		public DragBezierPointState(IMicroflowEditor editor, Point mouse, Flow flow, FlowEndPoint endPoint, IKeysPressedProvider keysPressedProvider)
			: base(editor, mouse, keysPressedProvider)
		{
			this.flow = flow;
			this.endPoint = endPoint;
		}

		protected override string UndoDescription => "change " + endPoint.ToLowerString() + " bezier point of flow";

		protected override void PerformAction()
		{
			// Any endPoint value other than Origin or Destination leaves the flow unchanged.
			if (endPoint == FlowEndPoint.Origin)
			{
				var connectionPoint = flow.OriginConnectionPoint;
				// For a connection point at (100,50) and a grid mouse at (130,40), the stored
				// vector is (30,-10).
				flow.OriginBezierVector = SubtractPoints(GridMouse, (Point)connectionPoint);
			}
			else if (endPoint == FlowEndPoint.Destination)
			{
				var connectionPoint = flow.DestinationConnectionPoint;
				flow.DestinationBezierVector = SubtractPoints(GridMouse, (Point)connectionPoint);
			}
		}

		private static Size SubtractPoints(Point p0, Point p1)
		{
			return new Size(p0.X - p1.X, p0.Y - p1.Y);
		}

		internal override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			MicroflowView.DrawBezierHandle(graphics, flow, endPoint, true, ZoomPercentage);
		}
	}
}
