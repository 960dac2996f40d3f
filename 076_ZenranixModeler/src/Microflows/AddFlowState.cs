/*
 * Handles drawing out a new flow from an object that is already set as its origin. Each time
 * PerformAction runs, it looks up the connection point nearest the mouse. If that point belongs to
 * another object, the flow is attached there and added to the microflow inside the base class's
 * "add flow" undo transaction. Paint shows either the highlighted target point or a provisional
 * line or arrow to the mouse. When a sequence flow is released with no target, FinalizeState opens
 * a menu of allowed object types, and the chosen one is created and connected in its own undo
 * step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.ArrowRenderer;
using Icons = Zenranix.Modeler.Theming.Icons;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	internal class AddFlowState : UndoTransactionStateBase
	{
		/// <summary>
		/// Icons for the new-destination menu entries; static, so they are read once per type and
		/// shared by every instance.
		/// </summary>
		private static readonly Image imgEventEnd = Icons.EventEnd;
		private static readonly Image imgEventError = Icons.EventError;
		private static readonly Image imgActivity = Icons.Activity;
		private static readonly Image imgLoop = Icons.LoopedActivity;
		private static readonly Image imgSplit = Icons.Decision;
		private static readonly Image imgMerge = Icons.DecisionMerge;
		private static readonly Image imgInheritence = Icons.DecisionObjectType;
		private static readonly Image imgContinue = Icons.EventContinue;
		private static readonly Image imgBreak = Icons.EventBreak;

		/// <summary>
		/// The flow being drawn; Paint and FindObjectCollection read its Origin, so the origin must
		/// be set before this state is used.
		/// </summary>
		private readonly Flow newFlow;

		/// <summary>
		/// Result of the last nearest-connection lookup; null means no point was near the mouse,
		/// which FinalizeState uses to choose between the menu and the normal finish.
		/// </summary>
		private IMicroflowObject destinationObject;
		private int destinationConnectionIndex;

		/// <summary>
		/// True from the moment the menu is shown until its Closed handler runs; while it is true,
		/// mouse moves and releases are not passed to the base state.
		/// </summary>
		private bool contextMenuVisible;

		public AddFlowState(IMicroflowEditor editor, Point mouse, Flow newFlow, IKeysPressedProvider keysPressedProvider)
			: base(editor, mouse, keysPressedProvider)
		{
			this.newFlow = newFlow;
		}

		protected override string UndoDescription => "add flow";

		protected override void PerformAction()
		{
			// Both out values are overwritten on every call, so a point found earlier is dropped
			// once the mouse leaves it.
			Editor.View.FindNearestConnection(out destinationObject, out destinationConnectionIndex, Mouse);

			// Excluding the origin keeps a flow from connecting an object to itself; in that case
			// the flow is neither given a destination nor added.
			if (destinationObject != null && destinationObject != newFlow.Origin)
			{
				// The destination is set first, so the flow already has both ends when Init and
				// AddFlow see it.
				newFlow.SetDestination(destinationObject, destinationConnectionIndex);

				newFlow.Init();
				Microflow.AddFlow(newFlow);

				if (newFlow is SequenceFlow)
				{
					((SequenceFlow)newFlow).FixCaseValues();
				}
			}
		}

		protected override void FinalizeState()
		{
			// Only sequence flows get the menu; an annotation flow released over empty space goes
			// through the normal base finish. On the menu path, base.FinalizeState is not called
			// here.
			if (destinationObject == null && newFlow is SequenceFlow)
			{
				ShowNewDestinationContextMenu();
			}
			else
			{
				base.FinalizeState();
			}
		}

		internal override void MouseUp(MouseEventArgs e)
		{
			if (!contextMenuVisible)
			{
				base.MouseUp(e);
			}
		}

		internal override void MouseMove(MouseEventArgs e)
		{
			if (!contextMenuVisible)
			{
				base.MouseMove(e);
			}
		}

		internal override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			Location sourcePoint = newFlow.OriginConnectionPoint;
			Point targetPoint = Mouse;

			// Draws the candidate connection points for the destination end of the new flow.
			Editor.View.DrawConnectionPoints(graphics, ObjectCollection, newFlow, FlowEndPoint.Destination);

			var flowPen = Flow.GetPen(newFlow, false, true, false);
			// There are three cases: a snapped target gets its point highlighted, an unconnected
			// annotation flow gets a dotted line, and an unconnected sequence flow gets an arrow
			// drawn with the flow's own pen and arrow head.
			if (destinationObject != null && destinationObject != newFlow.Origin)
			{
				destinationObject.DrawConnectionPoint(graphics, destinationConnectionIndex, true, ZoomPercentage);
			}
			else if (newFlow is AnnotationFlow)
			{
				MicroflowView.DrawDottedLine(graphics, (Point)sourcePoint, targetPoint);
			}
			else if (newFlow is SequenceFlow)
			{
				(new DirectedLine(
						(PointF)sourcePoint,
						targetPoint,
						newFlow.ArrowHeadBrush,
						newFlow.ClosedArrowHead, 10f, 45f))
					.Draw(graphics, flowPen);
			}

			// The origin point is drawn last, unhighlighted, so it appears on top of the line.
			newFlow.Origin.DrawConnectionPoint(graphics, newFlow.OriginConnectionIndex, false, ZoomPercentage);
		}

		private MicroflowObjectCollection FindObjectCollection()
		{
			// If the origin's container sits inside a loop, the new object goes into that loop's
			// collection; otherwise the collection is the one found under the grid mouse position.
			var looped = (newFlow.Origin.Container.Container as LoopedActivity);
			if (looped != null)
				return looped.ObjectCollection as MicroflowObjectCollection;

			return Microflow.FindCollectionAt(GridMouse, null);
		}

		private void ShowNewDestinationContextMenu()
		{
			MicroflowObjectCollection destinationCollection = FindObjectCollection();
			var options = AddObjectAndFlowMenuItems(destinationCollection).ToList();
			options.Add(new ToolStripSeparator());
			// "Cancel" has no click handler; choosing it only closes the menu, which still runs
			// the Closed handler below.
			options.Add(new ToolStripMenuItem("Cancel"));

			var menu = new SingleUseContextMenuStrip();
			// Runs after either a choice or Cancel: it returns to the pointer tool and lets mouse
			// events reach the base state again.
			menu.Closed += delegate { Editor.SelectPointer(); contextMenuVisible = false; };
			foreach (var option in options)
			{
				menu.Items.Add(option);
			}

			Editor.Canvas.ShowContextMenu(menu, GridMouse);
			contextMenuVisible = true;
		}

		/// <summary>
		/// Entries are grouped by separators into end events, decisions and loop-related items;
		/// each entry is added only if the microflow allows its type.
		/// </summary>
		private IEnumerable<ToolStripItem> AddObjectAndFlowMenuItems(MicroflowObjectCollection collection)
		{
			var menuItems = new List<ToolStripItem>();
			AddMenuItem(menuItems, collection, typeof(EndEvent), "End event", imgEventEnd);
			AddMenuItem(menuItems, collection, typeof(ErrorEvent), "Error event", imgEventError);
			AddMenuItem(menuItems, collection, typeof(ActionActivity), "Activity", imgActivity);
			menuItems.Add(new ToolStripSeparator());
			AddMenuItem(menuItems, collection, typeof(ExclusiveSplit), "Decision", imgSplit);
			AddMenuItem(menuItems, collection, typeof(ExclusiveMerge), "Merge", imgMerge);
			AddMenuItem(menuItems, collection, typeof(InheritanceSplit), "Object type decision", imgInheritence);
			menuItems.Add(new ToolStripSeparator());
			AddMenuItem(menuItems, collection, typeof(LoopedActivity), "Loop", imgLoop);
			AddMenuItem(menuItems, collection, typeof(ContinueEvent), "Continue event", imgContinue);
			AddMenuItem(menuItems, collection, typeof(BreakEvent), "Break event", imgBreak);
			return menuItems;
		}

		private void AddMenuItem(ICollection<ToolStripItem> menuItems, MicroflowObjectCollection collection, Type microflowObjectType, string caption, Image icon)
		{
			// Types the microflow does not allow get no menu entry at all.
			if (!collection.GetMicroflow().MicroflowObjectIsAllowed(microflowObjectType))
				return;

			menuItems.Add(new ToolStripMenuItem(caption, icon, (s, a) =>
			{
				// Declared outside the undo lambda so the object can be selected and reported
				// after the undo step completes.
				MicroflowObject microflowObject = null;
				// A separate undo step named "insert <type>", because PerformAction added nothing
				// when no destination was found.
				UndoManager.Do(Microflow, "insert " + Description.Type(microflowObjectType, true), () =>
				{
					// Each listed type is built through its constructor that takes a
					// MicroflowObjectCollection, so every type in the menu needs one.
					microflowObject = (MicroflowObject)TypeUtil.InvokeConstructor(microflowObjectType, new[] { typeof(MicroflowObjectCollection) }, new object[] { collection });

					// Hands the new object, the pending flow and the grid mouse position to the
					// target collection together.
					collection.AddObjectAndFlow(microflowObject, newFlow, GridMouse);

					// When the new object's container is held by a loop, that loop is passed to
					// LoopExpander.Expand.
					var expandedLoop = microflowObject.Container.Container as LoopedActivity;
					if (expandedLoop != null)
						Zenranix.Modeler.Microflows.EditStates.LoopExpander.Expand(expandedLoop);
				});

				// Selection happens after the undo step, so the object it selects already exists
				// in the collection.
				Selection.Set(microflowObject);

				ServiceLocator.Resolve<IMicroflowAnalyticsEventManager>().RegisterMicroflowObjectCreated(microflowObject);
			}
			));
		}
	}
}
