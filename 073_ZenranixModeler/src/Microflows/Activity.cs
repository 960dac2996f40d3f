/*
 * Base for rectangular microflow activities. It defines their rounded-rectangle shape and hit
 * test, their default size, a default bezier handle for each side, and the "Insert in flow" and
 * "Detach from flow" commands. The insert command is offered both in the context menu and through
 * the task registry. In both places the target flow is looked up once, when the entries are built,
 * and captured for the later action.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Undo;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows.Refactoring;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Microflows {
	[ModelClass("Microflows", "Activity", SdkName = "Microflows$Activity")]
	public abstract class Activity : MicroflowObject {
		protected Activity(IMicroflowObjectCollection container, Common.Location middlePoint, System.Drawing.Size size)
			: base(container, middlePoint, size) {
		}
		
		
		#region MENUS
		public override List<Modeler.Controls.Menus.MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY) {
			// The new entries are appended after the base class's menu items.
			var extraMenuItems = base.GetExtraContextMenuItems(editor, locationX, locationY);

			// Insert in flow
			var insertMenuItem = new Controls.Menus.ActionMenuItemModel("Insert in flow", null);
			(var isEnabled, var foundFlow) = FindFlow();
			insertMenuItem.Enabled = isEnabled;
			// The flow found while the menu is built is captured, and clicking inserts into that
			// flow.
			insertMenuItem.Action = () => InsertFlowObject(foundFlow);
			extraMenuItems.Add(insertMenuItem);

			// Detach from flow
			var detachMenuItem =
				new Controls.Menus.ActionMenuItemModel("Detach from flow", DetachFromFlow);
			detachMenuItem.Enabled = CanDetachFromFlow();
			extraMenuItems.Add(detachMenuItem);
			
			return extraMenuItems;
		}

		protected void RegisterInsertDetachFlow(TaskRegistry registry) {
			registry.RegisterCategory("insertDetach", 4f);
			(var isEnabled, var foundFlow) = FindFlow();
			// The enabled state comes from the same FindFlow check that the context menu uses.
			registry.RegisterAction("Insert in flow", () => InsertFlowObject(foundFlow), "insertDetach", Result.Conditional(isEnabled, ""));
			registry.RegisterAction("Detach from flow", DetachFromFlow, "insertDetach", Result.Conditional(CanDetachFromFlow(), ""));
		}

		protected void RegisterExtractFlowRefactoring(TaskRegistry registry, ITabbedEditor editor) {
			var flow = GetMicroflow();
			registry.RegisterCategory("extractFlow", 5f);
			// editor.Selection is read when the action runs, not when it is registered.
			registry.RegisterAction("Extract sub" + ExtractFlowRefactoring.GetFlowTypeText(flow) + "...", () => ExtractFlowRefactoring.RefactoringAction.Invoke(editor.Selection, flow), "extractFlow");
		}
		
		private (bool, SequenceFlow) FindFlow() {
			var incomingFlows = GetIncomingSequenceFlows();
			var outgoingFlows = GetOutgoingSequenceFlows();
			// For a looped activity, the loop's internal flows are passed to the lookup. Other
			// activities pass null.
			SequenceFlow foundFlow = (this as Loops.LoopedActivity) is Loops.LoopedActivity loopedActivity
				? GetMicroflow().FindFlowAt(GetRectangle(), loopedActivity.GetInternalFlows()) as SequenceFlow
				: GetMicroflow().FindFlowAt(GetRectangle(), null) as SequenceFlow;

			// Insertion is offered only for a free-standing activity: a flow must lie under its
			// rectangle, and it must have no incoming or outgoing flows.
			var isEnabled = foundFlow != null && !incomingFlows.Any() && !outgoingFlows.Any();

			return (isEnabled, foundFlow);
		}

		private void InsertFlowObject(SequenceFlow flow) {
			UndoManager.Do(Container, "insert activity in flow", () => {
				// A null flow makes the inserted step do nothing.
				flow?.InsertExistingMicroflowObject(this);
			});
		}
		#endregion

		[Browsable(false)]
		internal override bool IsResizable => true;

		#region Bezier

		/*
		---Default Connections---
		connIndex = 0: TOP
		connIndex = 1: RIGHT
		connIndex = 2: BOTTOM
		connIndex = 3: LEFT
		*/

		public override System.Drawing.Size DefaultBezierVector(int connIndex) {
			// Each side gets a 30-pixel handle pointing outward. Screen Y grows downward, so the
			// top handle has height -30. An index outside 0 to 3 gives a zero vector.
			var result = new System.Drawing.Size(0, 0);
			if (connIndex == 0) {
				result.Height = -30;
				return result;
			}
			else if (connIndex == 1) {
				result.Width = 30;
				return result;
			}
			else if (connIndex == 2) {
				result.Height = 30;
				return result;
			}
			else if (connIndex == 3) {
				result.Width = -30;
				return result;
			}
			return result;
		}
		#endregion

		#region Path
		private const int ROUNDING_RADIUS = 20;

		public override bool Contains(System.Drawing.Point point) {
			// Hit testing uses the same rounded path that GetPath builds, so clicks in the cut-off
			// corners miss the activity.
			var path = GetPath(GetRectangle()); ;
			return path.IsVisible(point);
		}

		public override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.Rectangle rect) {
			var result = new System.Drawing.Drawing2D.GraphicsPath();
			// Corner arcs are drawn clockwise from the top-left, each in a 20 by 20 box, and
			// GraphicsPath joins consecutive arcs with straight edges. For rect (0,0,80,60) the
			// boxes sit at (0,0), (60,0), (60,40) and (0,40).
			result.AddArc(rect.X, rect.Y, ROUNDING_RADIUS, ROUNDING_RADIUS, 180, 90);
			result.AddArc(rect.Right - ROUNDING_RADIUS, rect.Y, ROUNDING_RADIUS, ROUNDING_RADIUS, 270, 90);
			result.AddArc(rect.Right - ROUNDING_RADIUS, rect.Bottom - ROUNDING_RADIUS, ROUNDING_RADIUS, ROUNDING_RADIUS, 0, 90);
			result.AddArc(rect.X, rect.Bottom - ROUNDING_RADIUS, ROUNDING_RADIUS, ROUNDING_RADIUS, 90, 90);
			// Adds the left edge up to (X, Y+10), where the first arc starts. In the 80 by 60
			// example this runs from (0,40) to (0,10).
			result.AddLine(rect.X, rect.Bottom - ROUNDING_RADIUS, rect.X, rect.Y + 10);
			return result;
		}
		#endregion

		#region Sizing
		private const int DEFAULT_WIDTH = 80;
		private const int DEFAULT_HEIGHT = 60;
		static readonly System.Drawing.Size DEFAULT_SIZE = new System.Drawing.Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);

		protected const int PADDING = 5;
		protected const int ICON_LEFT_PADDING = 4;
		protected const int CAPTION_LEFT_PADDING = 1;
		protected const int CAPTION_RIGHT_PADDING = 2;
		/// <summary>
		/// Shared by subclasses to center caption text vertically.
		/// </summary>
		protected static readonly System.Drawing.StringFormat CaptionFormat = new System.Drawing.StringFormat() { LineAlignment = System.Drawing.StringAlignment.Center };


		/// <summary>
		/// New activities are 80 by 60 pixels.
		/// </summary>
		internal override System.Drawing.Size DefaultSize => DEFAULT_SIZE;
		#endregion
	}
}
