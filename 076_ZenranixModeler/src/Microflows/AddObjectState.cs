/*
 * Places a new microflow object made from a template, reusing the move-and-drop logic of the base
 * class. Each MoveObjects call makes a fresh copy of the template, adds it at the grid mouse
 * position, moves it to the right collection, and then defers to the base class for this single
 * copy. FinalizeState selects the copy and reports its creation. With Shift held, it begins
 * another transaction. Otherwise it returns to the pointer tool, and a parameter immediately gets
 * its double-click action.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
	internal class AddObjectState : MoveObjectsStateBase
	{
		private readonly MicroflowObject newMicroflowObj;
		/// <summary>
		/// Null until the first MoveObjects call; GetDraggedObjects, InsertObjectsIntoFlow, Paint
		/// and FinalizeState all read it afterwards.
		/// </summary>
		private MicroflowObject newObjectCopy;

		public IMicroflowObject ObjectUnderCursor { get; internal set; }

		public AddObjectState(IMicroflowEditor editor, Point mouse, MicroflowObject newMicroflowObj, IKeysPressedProvider keysPressedProvider) : base(editor, mouse, keysPressedProvider)
		{
			this.newMicroflowObj = newMicroflowObj;
		}

		protected override string UndoDescription
		{
			get { return "add " + Description.Type(newMicroflowObj, true); }
		}

		protected override List<MicroflowObject> GetDraggedObjects()
		{
			return new List<MicroflowObject>
			{
				newObjectCopy
			};
		}

		public override bool MoveObjects()
		{
			// The template must implement ICopyable; if it does not, the cast throws
			// InvalidCastException.
			newObjectCopy = (MicroflowObject)((ICopyable)newMicroflowObj).GetCopy();
			ObjectCollection.AddMicroflowObject(newObjectCopy, GridMouse);

			MoveToCollection(newObjectCopy);

			ObjectUnderCursor = Editor.FindObjectAt(Mouse, newObjectCopy);

			return base.MoveObjects();
		}

		protected override void InsertObjectsIntoFlow(SequenceFlow flow)
		{
			// The copy is both the object inserted and the whole dragged set.
			InsertIntoFlow(newObjectCopy, new List<MicroflowObject> { newObjectCopy }, flow);
		}

		internal override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			Editor.View.DrawSnapLines(graphics, newObjectCopy.GetMiddlePoint(), Selection.GetAll<IMicroflowObject>());
		}

		protected override void FinalizeState()
		{
			Selection.Set(newObjectCopy);

			ServiceLocator.Resolve<IMicroflowAnalyticsEventManager>().RegisterMicroflowObjectCreated(newObjectCopy);

			// Holding Shift starts a new transaction and rebuilds the editor instead of returning
			// to the pointer tool.
			if (KeysPressedProvider.ShiftPressed)
			{
				StartTransaction();
				Editor.RebuildContents();
			}
			else
			{
				Editor.SelectPointer();
				if (newObjectCopy is MicroflowParameter)
				{
					((MicroflowParameter)newObjectCopy).OnDoubleClick();
				}
			}
		}
	}
}
