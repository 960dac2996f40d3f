using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// The canvas of a microflow editor: draws the microflow through its objects' and flows' own Draw
	/// methods, with the selection and the debugger's paused objects on top, and offers the hit tests
	/// and overlays (connection points, snap lines, Bézier handles) the edit states use. Coordinates
	/// are canvas coordinates; the canvas applies zoom and scrolling to the graphics.
	/// </summary>
	internal class MicroflowView
	{
		/// <summary>
		/// A connection point within this distance (adjusted for zooming out) of the mouse is found even
		/// when the mouse is outside its object.
		/// </summary>
		private const int CONNECTION_HIT_MARGIN = 20;
		private const int BEZIER_HANDLE_SIZE = 8;

		private static readonly Pen selectionPen = new Pen(Color.FromArgb(5, 149, 219), 2) { DashStyle = DashStyle.Dash };
		private static readonly Pen activePausedPen = new Pen(Color.OrangeRed, 3);
		private static readonly Pen inactivePausedPen = new Pen(Color.Orange, 2) { DashStyle = DashStyle.Dot };
		private static readonly Pen snapLinePen = new Pen(Color.FromArgb(5, 149, 219), 1) { DashStyle = DashStyle.Dot };
		private static readonly Pen dottedLinePen = new Pen(Color.Gray, 1) { DashStyle = DashStyle.Dot };

		private readonly IMicroflowEditor editor;
		private readonly IDebuggerUI debuggerUI;

		public MicroflowView(IMicroflowEditor editor, IDebuggerUI debuggerUI)
		{
			this.editor = editor;
			this.debuggerUI = debuggerUI;
		}

		private MicroflowBase Microflow => editor.Microflow;

		private int ZoomPercentage => editor.Canvas.ZoomPercentage;

		/// <summary>
		/// Objects first (loops draw their own contents), then the flows over them, then the selection
		/// and the paused objects of the debugger.
		/// </summary>
		public void DrawMicroflow(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			var selection = editor.Selection;
			var selectedObjects = new HashSet<MicroflowObject>(selection.GetAll<MicroflowObject>());
			// The variables the selected objects use are highlighted where other objects name them.
			var usedVariables = new HashSet<string>(selectedObjects.SelectMany(o => o.GetUsedVariables()));
			((MicroflowObjectCollection)Microflow.ObjectCollection).Draw(g, Size.Empty, new HighlightInfo(selectedObjects, usedVariables));
			var selectedFlow = selection.GetSingle() as Flow;
			Microflow.DrawFlows(g, selectedFlow);

			foreach (var obj in selectedObjects)
			{
				var rect = obj.GetRectangle();
				rect.Inflate(3, 3);
				g.DrawRectangle(selectionPen, rect);
			}
			if (selectedFlow != null && selectedFlow.IsCurved)
			{
				DrawBezierHandle(g, selectedFlow, FlowEndPoint.Origin, false, ZoomPercentage);
				DrawBezierHandle(g, selectedFlow, FlowEndPoint.Destination, false, ZoomPercentage);
			}

			var activePaused = debuggerUI.GetActivePausedObject(Microflow);
			if (activePaused != null)
			{
				g.DrawRectangle(activePausedPen, Inflated(activePaused.GetRectangle(), 4));
			}
			foreach (var paused in debuggerUI.GetInactivePausedObjects(Microflow))
			{
				g.DrawRectangle(inactivePausedPen, Inflated(paused.GetRectangle(), 4));
			}
		}

		private static Rectangle Inflated(Rectangle rect, int by)
		{
			rect.Inflate(by, by);
			return rect;
		}

		/// <summary>
		/// Draws a dotted line from the given middle point to every other object whose middle point
		/// lies on the same horizontal or vertical line, so a moved object visibly lines up with them.
		/// </summary>
		public void DrawSnapLines(Graphics g, Point middlePoint, IList<IMicroflowObject> excludedObjects)
		{
			foreach (var obj in Microflow.GetAllMicroflowObjects(true))
			{
				if (excludedObjects.Contains(obj))
					continue;
				var other = obj.GetMiddlePoint();
				if (other.X == middlePoint.X || other.Y == middlePoint.Y)
				{
					g.DrawLine(snapLinePen, middlePoint, other);
				}
			}
		}

		/// <summary>
		/// The connection point nearest to the mouse: of the object under the mouse when there is one,
		/// else of any object within CONNECTION_HIT_MARGIN; null and -1 when none is near.
		/// </summary>
		public void FindNearestConnection(out IMicroflowObject nearestObject, out int nearestConnectionIndex, Point mouse)
		{
			nearestObject = null;
			nearestConnectionIndex = -1;
			var objectUnderMouse = editor.FindObjectAt(mouse);
			var candidates = objectUnderMouse != null && !(objectUnderMouse is LoopedActivity && !IsNearBorder((LoopedActivity)objectUnderMouse, mouse))
				? new[] { objectUnderMouse }
				: Microflow.GetAllMicroflowObjects(true).ToArray();
			double best = objectUnderMouse != null ? double.MaxValue : Util.AdjustForZoomOut(ZoomPercentage, CONNECTION_HIT_MARGIN);
			foreach (var obj in candidates)
			{
				foreach (var connectionPoint in obj.GetConnectionPoints())
				{
					double distance = Util.Distance(connectionPoint.Point, mouse);
					if (distance < best)
					{
						best = distance;
						nearestObject = obj;
						nearestConnectionIndex = connectionPoint.Index;
					}
				}
			}
		}

		/// <summary>
		/// Inside a loop only its border connects; further in, the loop's contents are meant.
		/// </summary>
		private bool IsNearBorder(LoopedActivity loop, Point mouse)
		{
			var inner = loop.GetRectangle();
			int margin = Util.AdjustForZoomOut(ZoomPercentage, CONNECTION_HIT_MARGIN);
			inner.Inflate(-margin, -margin);
			return !inner.Contains(mouse);
		}

		/// <summary>
		/// Draws the connection points the given end of the flow can be attached to: those of the
		/// objects in the collection (and in its loops) that accept the flow at that end.
		/// </summary>
		public void DrawConnectionPoints(Graphics g, MicroflowObjectCollection collection, Flow flow, FlowEndPoint endPoint)
		{
			foreach (var obj in collection.Objects)
			{
				bool accepts = endPoint == FlowEndPoint.Origin ? obj.AcceptsOutgoingFlow(flow) : obj.AcceptsIncomingFlow(flow);
				if (accepts)
				{
					foreach (var connectionPoint in obj.GetConnectionPoints())
					{
						obj.DrawConnectionPoint(g, connectionPoint.Index, false, ZoomPercentage);
					}
				}
				if (obj is LoopedActivity loop && loop.ObjectCollection is MicroflowObjectCollection inner)
				{
					DrawConnectionPoints(g, inner, flow, endPoint);
				}
			}
		}

		public static void DrawDottedLine(Graphics g, Point from, Point to)
		{
			g.DrawLine(dottedLinePen, from, to);
		}

		/// <summary>
		/// The handle of one end of a curved flow: a line from the connection point to the control
		/// point, with a square at the control point, filled while it is being dragged.
		/// </summary>
		public static void DrawBezierHandle(Graphics g, Flow flow, FlowEndPoint endPoint, bool active, int zoomPercentage)
		{
			Point connectionPoint = endPoint == FlowEndPoint.Origin ? (Point)flow.OriginConnectionPoint : (Point)flow.DestinationConnectionPoint;
			Size vector = endPoint == FlowEndPoint.Origin ? flow.OriginBezierVector : flow.DestinationBezierVector;
			var tip = connectionPoint + vector;
			int size = Util.AdjustForZoomOut(zoomPercentage, BEZIER_HANDLE_SIZE);
			var handle = new Rectangle(tip.X - size / 2, tip.Y - size / 2, size, size);
			g.DrawLine(Pens.Blue, connectionPoint, tip);
			g.FillRectangle(active ? Brushes.Blue : Brushes.White, handle);
			g.DrawRectangle(Pens.Blue, handle);
		}
	}
}
