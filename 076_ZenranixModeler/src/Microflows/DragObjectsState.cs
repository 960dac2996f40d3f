/*
 * Moves the current selection by dragging with the mouse. MoveObjects shifts each selected
 * object's middle point by the distance from the mouse-down point to the current mouse and snaps
 * it to the grid. It then calls MoveToCollection for each object before deferring to the base
 * class. Snap lines are drawn around the object that was grabbed.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	internal class DragObjectsState : MoveObjectsStateBase
	{
		private readonly Point mouseDownPoint;
		private readonly IMicroflowObject dragObject;

		public DragObjectsState(IMicroflowEditor editor, Point mouse, Point mouseDownPoint, IMicroflowObject dragObject, IKeysPressedProvider keysPressedProvider) : base(editor, mouse, keysPressedProvider)
		{
			this.mouseDownPoint = mouseDownPoint;
			this.dragObject = dragObject;
		}

		protected override string UndoDescription => "move object(s)";

		protected override List<MicroflowObject> GetDraggedObjects()
		{
			return Selection.GetAll<MicroflowObject>();
		}

		public override bool MoveObjects()
		{
			// The offset is measured from the mouse-down point, not from the previous mouse
			// position; for example, down at (100,100) with the mouse at (130,95) gives (30,-5).
			var positionDelta = new Size(Mouse.X - mouseDownPoint.X, Mouse.Y - mouseDownPoint.Y);

			List<MicroflowObject> draggedObjects = GetDraggedObjects();

			foreach (MicroflowObject microflowObj in draggedObjects)
			{
				microflowObj.SetMiddlePoint(Util.SnapToGrid(microflowObj.GetMiddlePoint() + positionDelta));
			}

			// All positions are updated before any object is moved between collections.
			foreach (MicroflowObject microflowObject in draggedObjects)
				MoveToCollection(microflowObject);

			return base.MoveObjects();
		}

		protected override void InsertObjectsIntoFlow(SequenceFlow flow)
		{
			List<MicroflowObject> objects = GetDraggedObjects();
			// Each dropped object is passed the full dragged list along with the flow.
			foreach (MicroflowObject dropped in objects)
			{
				InsertIntoFlow(dropped, objects, flow);
			}
		}

		internal override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			Editor.View.DrawSnapLines(graphics, dragObject.GetMiddlePoint(), Selection.GetAll<IMicroflowObject>());
		}
	}
}
