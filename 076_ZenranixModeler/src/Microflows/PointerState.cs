using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// The neutral state of the microflow editor (the pointer tool). A mouse-down picks the state
	/// that follows: on a connection point of the one selected object a new flow is drawn from it;
	/// on an end of the selected flow that end is moved (its connection point) or, for a curved
	/// flow, its Bézier handle is dragged; on an object it is selected and dragged; on a flow it is
	/// selected; on empty canvas a selection rectangle is dragged.
	/// </summary>
	internal class PointerState : EditState
	{
		private const int END_HIT_MARGIN = 10;

		// The recommendations and tool windows are what the editor hands every pointer state; this
		// state shows neither itself.
		public PointerState(IMicroflowEditor editor, IKeysPressedProvider keysPressedProvider, IPerformanceBotRecommendationsManager recommendationsManager, IToolWindowManager toolWindowManager)
			: base(editor, editor.EditState?.Mouse ?? Point.Empty, keysPressedProvider)
		{
		}

		internal override void MouseDown(MouseEventArgs e)
		{
			base.MouseDown(e);
			var point = e.Location;

			if (Editor.Editable && TryStartOnSelection(point))
			{
				return;
			}

			var obj = Editor.FindObjectAt(point);
			if (obj != null)
			{
				if (KeysPressedProvider.CommonModifierPressed)
				{
					Selection.Toggle(obj);
					return;
				}
				if (!Selection.Contains(obj))
				{
					Selection.Set(obj);
				}
				if (Editor.Editable)
				{
					Editor.EnterState(new DragObjectsState(Editor, point, point, obj, KeysPressedProvider));
				}
				return;
			}

			var flow = Editor.FindFlowAt(point);
			if (flow != null)
			{
				Selection.Set(flow);
				return;
			}

			Editor.EnterState(new DragSelectionRectangleState(Editor, point, KeysPressedProvider));
		}

		/// <summary>
		/// Starts drawing a flow from a connection point of the one selected object, or moving an end
		/// of the one selected flow, when the mouse is on one of them.
		/// </summary>
		private bool TryStartOnSelection(Point point)
		{
			int margin = Util.AdjustForZoomOut(ZoomPercentage, END_HIT_MARGIN);
			var single = Selection.GetSingle();

			if (single is MicroflowObject selectedObject)
			{
				foreach (var connectionPoint in selectedObject.GetConnectionPoints())
				{
					if (Util.Distance(connectionPoint.Point, point) < margin)
					{
						var newFlow = CreateFlow(selectedObject, connectionPoint.Index);
						Editor.EnterState(new AddFlowState(Editor, point, newFlow, KeysPressedProvider));
						return true;
					}
				}
			}
			else if (single is Flow selectedFlow)
			{
				if (Util.Distance((Point)selectedFlow.OriginConnectionPoint, point) < margin)
				{
					Editor.EnterState(new DragFlowConnectionState(Editor, point, selectedFlow, FlowEndPoint.Origin, KeysPressedProvider));
					return true;
				}
				if (Util.Distance((Point)selectedFlow.DestinationConnectionPoint, point) < margin)
				{
					Editor.EnterState(new DragFlowConnectionState(Editor, point, selectedFlow, FlowEndPoint.Destination, KeysPressedProvider));
					return true;
				}
				var handle = selectedFlow.IsCurved ? selectedFlow.GetFlowEndPoint(point, ZoomPercentage) : FlowEndPoint.None;
				if (handle != FlowEndPoint.None)
				{
					Editor.EnterState(new DragBezierPointState(Editor, point, selectedFlow, handle, KeysPressedProvider));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A flow from an annotation is an annotation flow, any other a sequence flow; it points back at
		/// its origin until the state that draws it finds a destination.
		/// </summary>
		private Flow CreateFlow(MicroflowObject origin, int connectionIndex)
		{
			if (origin is Annotation)
			{
				return new AnnotationFlow(Microflow, origin, origin, connectionIndex, connectionIndex);
			}
			return new SequenceFlow(Microflow, origin, origin, connectionIndex, connectionIndex);
		}

		internal override void MouseDoubleClick(MouseEventArgs e)
		{
			base.MouseDoubleClick(e);
			Editor.EditSelection();
		}
	}
}
