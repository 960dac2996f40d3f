/*
 * Turns drag-and-drop events over a microflow editor into edit-state changes. OnDrag takes one of
 * three paths. A dragged MicroflowObject is copied and placed through AddObjectState. An object
 * that an existing drop target accepts makes that target the selection. Anything the action
 * creator manager can build an action from becomes a new ActionActivity placed through
 * AddObjectState. While AddObjectState is active, later drag events become synthetic mouse moves.
 * OnDrop ends placement with a mouse-up, and OnLeave rolls back and returns to PointerState; every
 * switch of state rolls back the editor's transaction before entering the new state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	internal class MicroflowEditorDragDropHandler
	{
		private readonly IMicroflowEditor microflowEditor;
		private readonly IMicroflowActionCreatorManager microflowActionCreatorManager;
		private readonly IKeysPressedProvider keysPressedProvider;
		private readonly IPerformanceBotRecommendationsManager recommendationsManager;
		private readonly IToolWindowManager toolWindowManager;

		public MicroflowEditorDragDropHandler(
			[NotNull] IMicroflowEditor microflowEditor,
			IMicroflowActionCreatorManager microflowActionCreatorManager, 
			IKeysPressedProvider keysPressedProvider,
			IPerformanceBotRecommendationsManager recommendationsManager,
			IToolWindowManager toolWindowManager)
		{
			this.microflowEditor = microflowEditor;
			this.microflowActionCreatorManager = microflowActionCreatorManager;
			this.keysPressedProvider = keysPressedProvider;
			this.recommendationsManager = recommendationsManager;
			this.toolWindowManager = toolWindowManager;
		}

		public DragDropEffects OnDrag(Point mouseLocation, object draggedObject)
		{
			// During placement, the state's own object under the cursor is used as the candidate
			// target; otherwise a hit test at the mouse location finds it.
			var editState = microflowEditor.EditState as AddObjectState;
			var dropTarget = (editState != null 
				? editState.ObjectUnderCursor 
				: microflowEditor.FindObjectAt(mouseLocation, null)) as IDragDropTarget;
			
			var obj = draggedObject as MicroflowObject;

			// A MicroflowObject is handled before any drop target is consulted, so it is never
			// offered to a target's Accepts.
			if (obj != null)
			{
				return HandleDraggingFromToolbox(mouseLocation, obj);
			}

			if (dropTarget != null)
			{
				if (dropTarget.Accepts(draggedObject).Successful)
				{
					return HandleAcceptFromProjectExplorer(dropTarget);
				}
			}

			// Only reached when no target accepted the object; the null check keeps the creator
			// manager from being asked about an empty drag.
			if (draggedObject != null && microflowActionCreatorManager.CanCreateAction(draggedObject, microflowEditor.Microflow))
			{
				return HandleDraggingFromProjectExplorer(mouseLocation, draggedObject);
			}

			return DragDropEffects.None;
		}

		private DragDropEffects HandleDraggingFromToolbox(Point mouseLocation, MicroflowObject draggedObject)
		{
			// The first drag event arrives in PointerState and starts placement with a copy made
			// in the microflow's own object collection. Later events find AddObjectState and only
			// move the copy. In any other state nothing changes, yet Copy is still reported.
			if (microflowEditor.EditState is PointerState)
			{
				MicroflowObject obj2 = Replicator.MakeCopy(draggedObject, microflowEditor.Microflow.ObjectCollection);
				microflowEditor.RollbackTransaction();
				microflowEditor.EnterState(new AddObjectState(microflowEditor, mouseLocation, obj2, keysPressedProvider));
				microflowEditor.Selection.Clear();
				microflowEditor.Canvas.Invalidate();
			}
			else if (microflowEditor.EditState is AddObjectState)
			{
				// A synthetic left-button event with zero clicks and zero wheel delta lets the
				// placement state follow the drag as if the mouse had moved.
				var e = new MouseEventArgs(MouseButtons.Left, 0, mouseLocation.X, mouseLocation.Y, 0);
				microflowEditor.EditState.MouseMove(e);
			}

			return DragDropEffects.Copy;
		}
		
		private DragDropEffects HandleAcceptFromProjectExplorer(IDragDropTarget dropTarget)
		{
			// If placement had begun, for example after passing over empty canvas, it is rolled
			// back so the half-placed object disappears before the target is selected.
			if (microflowEditor.EditState is AddObjectState)
			{
				microflowEditor.RollbackTransaction();
				microflowEditor.EnterState(new PointerState(microflowEditor, keysPressedProvider, recommendationsManager, toolWindowManager));
			}

			microflowEditor.Selection.Set(dropTarget);
			microflowEditor.Canvas.Invalidate();
			return DragDropEffects.Move;
		}

		private DragDropEffects HandleDraggingFromProjectExplorer(Point mouseLocation, object draggedObject)
		{
			if (microflowEditor.EditState is PointerState)
			{
				var activity = new ActionActivity(microflowEditor.Microflow.ObjectCollection);
				// The new action is created and assigned to the activity inside UndoManager.JustDo
				// on the microflow; the lambda returns the assigned action.
				UndoManager.JustDo(microflowEditor.Microflow, () =>
				{
					return activity.Action = microflowActionCreatorManager.CreateAction(draggedObject, activity);
				});
				
				microflowEditor.RollbackTransaction();
				microflowEditor.EnterState(new AddObjectState(microflowEditor, mouseLocation, activity, keysPressedProvider));
				microflowEditor.Selection.Clear();
				microflowEditor.Canvas.Invalidate();
			}
			else if (microflowEditor.EditState is AddObjectState)
			{
				var e = new MouseEventArgs(MouseButtons.Left, 0, mouseLocation.X, mouseLocation.Y, 0);
				microflowEditor.EditState.MouseMove(e);
			}

			return DragDropEffects.Copy;
		}

		/// <summary>
		/// In AddObjectState, a mouse-up at the drop point lets the state finish placement.
		/// Otherwise the object under the point receives the drop if it is an IDragDropTarget, and
		/// nothing happens when there is no such object.
		/// </summary>
		public void OnDrop(int x, int y, object draggedObject)
		{
			if (microflowEditor.EditState is AddObjectState)
			{
				var clickLocation = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);
				microflowEditor.EditState.MouseUp(clickLocation);
			}
			else
			{
				var mouseLocation = new Point(x, y);
				var obj = microflowEditor.FindObjectAt(mouseLocation, null);
				(obj as IDragDropTarget)?.Drop(draggedObject, mouseLocation);
			}
		}

		/// <summary>
		/// Leaving the canvas mid-placement discards the object being placed and returns to
		/// PointerState with an empty selection; in any other state it does nothing.
		/// </summary>
		public void OnLeave()
		{
			if (microflowEditor.EditState is AddObjectState)
			{
				microflowEditor.RollbackTransaction();
				microflowEditor.EnterState(new PointerState(microflowEditor, keysPressedProvider, recommendationsManager, toolWindowManager));
				microflowEditor.Selection.Clear();
			}
		}
	}
}
