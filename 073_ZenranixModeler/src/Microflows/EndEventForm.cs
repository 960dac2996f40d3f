/*
 * Provides the editing form and property-grid spec for a microflow end event, plus two canvas
 * elements: an error event and a merge. The end event form binds a data-type picker to the
 * microflow's shared return type and rebuilds its expression language whenever that type changes.
 * It shows return-value controls only for a non-void type, and on OK with a void type it asks the
 * microflow to clear its return values. ErrorEvent takes one incoming sequence flow from its own
 * container and no outgoing flow, and draws a circle holding a scaled lightning bolt.
 * ExclusiveMerge takes any incoming flow but at most one outgoing sequence flow, and borrows the
 * exclusive split's shape and hit path.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.DataTypes;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows
{
	public class EndEventForm : DefaultFormSpec
	{
		private readonly EndEvent endEvent;
		private readonly MicroflowBase microflow;
		/// <summary>
		/// Not readonly because RefreshLanguage replaces it each time the return type changes, so
		/// later editors see the new type.
		/// </summary>
		private MicroflowExpressionLanguage language;
		private readonly DataTypeFormPart dataTypeFormPart;

		public EndEventForm(EndEvent endEvent)
		{
			this.endEvent = endEvent;
			microflow = endEvent.GetMicroflow();

			// The picker starts at the microflow's current return type and is limited to the types
			// the microflow allows.
			dataTypeFormPart = new DataTypeFormPart(Element, microflow.ReturnType, microflow.GetAllowedReturnTypes());
			dataTypeFormPart.DataTypeChanged += DataTypeChanged;

			// Builds the language before CollectControls needs it for the return-value text
			// editor.
			RefreshLanguage();
		}

		public override string Title
		{
			get { return "End Event"; }
		}

		private EndEvent Element
		{
			get { return endEvent; }
		}

		public override string HelpPageName
		{
			get { return endEvent.GetHelpPageName(); }
		}

		private void DataTypeChanged()
		{
			// Writes straight to the microflow, so every end event of that microflow gets the new
			// return type at once.
			microflow.ReturnType = dataTypeFormPart.GetDataType();
			RefreshLanguage();
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			GroupBoxSpec settingsGroup = grp.AddGroupBox(Description.Type(microflow) + " return type");
			settingsGroup.AddLabel("The return type of the " + Description.Type(microflow, true) + " is the same for all end events.");

			dataTypeFormPart.CollectControls(settingsGroup);

			// Evaluated only while controls are collected, so a void type leaves out the whole
			// return-value group.
			if (!microflow.ReturnType.IsVoid)
			{
				GroupBoxSpec value = grp.AddGroupBox("Return value");
				TableSpec table = value.AddTable(0);
				ColumnSpec left = table.AddColumn(ColumnWidth.AutoExpand);
				ColumnSpec right = table.AddColumn(ColumnWidth.Absolute(75));
				right.AddButton("Generate...", GenerateExpression);

				// The text editor reads and writes ReturnValue through the getter and setter
				// delegates, using whichever language instance exists at collect time.
				value.AddTable(0).AddColumn(ColumnWidth.AutoExpand).AddFormControl<string>("Value", new TextEditorController(language, false).SetHeight(256))
					.Get(GetMicroflowExpressionText).Set(SetMicroflowExpression).ShowLabel(false);
                // A second editor for the same ReturnValue, bound through a getter/setter pointer
                // and shown in a tool window.
                GroupBaseUtil.AddExpressionEditor(value, "Return value",
                    PointerUtil.New<MicroflowExpression>(() => endEvent.ReturnValue, v => endEvent.ReturnValue = v),
                    endEvent.GetMicroflowExpressionContext
                ).Target(Target.ToolWindow);
			}
		}

		private void GenerateExpression()
		{
			// The wizard gets the end event's expression context and the expected return type; the
			// using block disposes the dialog.
			using (ExpressionWizardForm dlg = new ExpressionWizardForm(Element.GetMicroflowExpressionContext(), microflow.ReturnType))
			{
				// ReturnValue changes only on OK; cancelling keeps the current expression.
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					Element.ReturnValue = dlg.Expression;
			}
		}

		public override bool OnOKPressed()
		{
			// With a void type, the microflow is asked to clear its return values before the base
			// OK handling runs.
			if (microflow.ReturnType.IsVoid)
				microflow.ClearReturnValues();

			return base.OnOKPressed();
		}

		private void RefreshLanguage()
		{
			language = new MicroflowExpressionLanguage(Element.GetMicroflowExpressionContext());
		}

		private void SetMicroflowExpression(string text)
		{
			Element.ReturnValue = MicroflowExpression.FromString(text);
		}

		private string GetMicroflowExpressionText()
		{
			// A missing return value is shown as an empty string instead of null.
			if (Element.ReturnValue != null) return Element.ReturnValue.ToString();
			return "";
		}
	}

	internal class EndEventPropertyGridSpec : EmptyPropertyGridSpec<EndEvent>
	{
		public EndEventPropertyGridSpec(EndEvent endEvent) : base(endEvent) {}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// Void microflows get no Behavior group, so the grid stays empty.
			if (Element.GetMicroflow().ReturnType.IsVoid) return;
			GroupBoxSpec behavior = grp.AddGroupBox("Behavior");
            GroupBaseUtil.AddExpressionEditor(behavior, "Return value",
            PointerUtil.New<MicroflowExpression>(() => Element.ReturnValue, v => Element.ReturnValue = v),
                    Element.GetMicroflowExpressionContext);
        }
	}

	[ModelClass("Microflows", "ErrorEvent")]
	public class ErrorEvent : MicroflowObject, ICopyable, IDeletable, IPostprocess, IHasUsages
	{
		private const int DEFAULT_WIDTH = 20;
		private const int DEFAULT_HEIGHT = 20;

		/// <summary>
		/// A fixed 20x20 size; IsResizable returning false keeps it that way.
		/// </summary>
		private static readonly Size DEFAULT_SIZE = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);

		public ErrorEvent(IMicroflowObjectCollection container, Location position)
			: base(container, position, DEFAULT_SIZE) {}

		[UsedImplicitly]
		public ErrorEvent(IMicroflowObjectCollection container) : this(container, Location.Empty) { }

		internal override Size DefaultSize
		{
			get { return DEFAULT_SIZE; }
		}

		internal override bool IsResizable
		{
			get { return false; }
		}

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			var sequenceFlow = flow as SequenceFlow;
			var incomingFlows = GetIncomingSequenceFlows();
			if (sequenceFlow != null && sequenceFlow.Origin != null)
			{
				// Only a single flow can come in
				if (incomingFlows.Count > 0 && incomingFlows[0] != sequenceFlow) return false;
				// Only flows on the same level can go in
				if (sequenceFlow.Origin.Container != Container) return false;
				// After the earlier checks, the list is empty or starts with this flow; this also
				// rejects a flow when another incoming flow has the same origin.
				return incomingFlows.All(incomingFlow => incomingFlow == flow || incomingFlow.Origin != flow.Origin);
			}

			return true;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			// An error event ends the path, so it never starts a flow.
			return false;
		}

		public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			List<MenuItemModel> items = base.GetExtraContextMenuItems(editor, locationX, locationY);
			Breakpoint.AddContextMenuItems(this, items);
			return items;
		}

		public override string GetHelpPageName()
		{
			return "error-event";
		}

		public void Postprocess()
		{
			Breakpoint.PostprocessCondition(this);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			var usages = new UsagesInfo(addUsage);
			Breakpoint.CollectUsages(this, usages);
		}

		public override void Check(IProblems problems)
		{
			// Checks the container of this event's collection, so an error event placed directly
			// in a looped activity is reported.
			if (ContainerInternal.Container is Zenranix.Modeler.Microflows.Loops.LoopedActivity) problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0076__ERROR_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP).At(this);
			Breakpoint.Check(this, problems);
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			// Copies into the same container as the original.
			return Replicator.MakeCopy<ErrorEvent>(this, Container, typeof (MicroflowObjectCollection));
		}

		public override bool Contains(Point point)
		{
			// Hit-tests against the ellipse, so clicks in the rectangle's corners miss the event.
			return GetPath(GetRectangle()).IsVisible(point);
		}

		public override System.Drawing.Drawing2D.GraphicsPath GetPath(Rectangle rect)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(rect);
			return path;
		}

		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Rectangle rect = GetRectangle(offset);
			// The same color is used for the circle border and for the bolt fill.
			Color color = Color.FromArgb(252, 205, 142);
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddEllipse(rect);
				GraphicsUtil.DrawAndFillPath(g, path, color, Color.FromArgb(254, 240, 221), 2, false);
			}

			// the lightning bolt
			List<Point> points = new List<Point>();
			// The bolt is drawn in an 80 by 100 design box; the last point repeats the first to
			// close the polygon.
			points.Add(new Point(30, 0));
			points.Add(new Point(80, 0));
			points.Add(new Point(50, 50));
			points.Add(new Point(80, 50));
			points.Add(new Point(20, 100));
			points.Add(new Point(40, 60));
			points.Add(new Point(0, 60));
			points.Add(new Point(30, 0));

			// Scales the bolt to 40% of the width and 50% of the height. For a 20x20 rect:
			// scalingX = 0.4*20/80 = 0.1, scalingY = 0.5*20/100 = 0.1, offsetX = X+6, offsetY =
			// Y+5, so the bolt spans X+6..X+14 and Y+5..Y+15.
			double scalingX = 0.4*rect.Width/80;
			double scalingY = 0.5*rect.Height/100;
			int offsetX = rect.X + (int) (0.6*rect.Width*0.5);
			int offsetY = rect.Y + (int) (0.5*rect.Height*0.5);
			// Truncates each scaled coordinate to int before adding the offset; for example
			// (80,50) maps to (X+14, Y+10).
			Point[] pointsList = points.Select(point => new {point.X, point.Y}).Select(a => new {a, X = (int) (a.X*scalingX) + offsetX}).Select(a => new {a, Y = (int) (a.a.Y*scalingY) + offsetY}).Select(a => new Point(a.a.X, a.Y)).ToArray();

			using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, pointsList);

            // Places the breakpoint marker near the top-right corner of the circle.
            Breakpoint.DrawBreakpointImage(this, g, rect.Right - 10, rect.Top - 6);
        }
    }

	[UINameAttribute("Merge")]
	[ModelClass("Microflows", "ExclusiveMerge", SdkName = "Microflows$ExclusiveMerge")]
	public sealed class ExclusiveMerge : MicroflowObject, ICopyable, IDeletable, IUseVariable
	{
		public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			var retval = base.GetExtraContextMenuItems(editor, locationX, locationY);

			var insertInFlowItem = new ActionMenuItemModel("Insert in flow");
			// Looks for a flow under the merge's current rectangle, for example after the merge is
			// dragged onto a line.
			SequenceFlow foundFlow = GetMicroflow().FindFlowAt(GetRectangle()) as SequenceFlow;
			// Enabled only when a sequence flow lies under the merge and that flow is not already
			// connected to it.
			insertInFlowItem.Enabled = (foundFlow != null) && !GetOutgoingFlows().Contains(foundFlow) && !GetIncomingFlows().Contains(foundFlow);
			insertInFlowItem.Action = () =>
            {
                // Inserting goes through the undo manager so it can be undone as one step; the
                // null check covers a flow that was never found.
                UndoManager.Do(Container, "insert merge in flow", () =>
                {
                    foundFlow?.InsertExistingMicroflowObject(this);
                });
            };
			retval.Add(insertInFlowItem);

			var detachFromParentFlowItem = new ActionMenuItemModel("Detach from flow", DetachFromFlow, null, null, System.Windows.Forms.Keys.None, CanDetachFromFlow());
			retval.Add(detachFromParentFlowItem);

			return retval;
		}

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			return true;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			// Annotation flows cannot leave a merge; it allows one outgoing sequence flow, or the
			// same flow checked again.
			if (flow is AnnotationFlow) return false;
			var outgoingFlows = GetOutgoingSequenceFlows();
			return outgoingFlows.Count == 0 || (outgoingFlows.Count == 1 && outgoingFlows[0] == flow);
		}


		public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			var missingOutgoingFlows = new List<MissingMicroflowObjectFlow>();
			// A merge with no outgoing sequence flow reports exactly one missing flow.
			if (GetOutgoingSequenceFlows(true).Count == 0) missingOutgoingFlows.Add(new MissingMicroflowObjectFlow());
			return missingOutgoingFlows;
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy<ExclusiveMerge>(this, Container, typeof (MicroflowObjectCollection));
		}

		/// <summary>
		/// No validation is done for a merge.
		/// </summary>
		public override void Check(IProblems problems) {}

		/// <summary>
		/// A merge holds no variables, so renaming does nothing.
		/// </summary>
		public void RenameVariable(string oldName, string newName) {}

		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Rectangle rect = GetRectangle(offset);
			Color border = Color.FromArgb(246, 141, 145);
			Color fillColor = Color.FromArgb(253, 221, 222);
			// Reuses the exclusive split's diamond drawing, with an empty caption and merge
			// colors.
			ExclusiveSplit.StaticDragDraw(g, rect, "", border, fillColor);
		}

		internal override bool IsResizable
		{
			get { return true; }
		}

		internal override Size DefaultSize
		{
			get { return ExclusiveSplit.DEFAULT_SIZE; }
		}

		public override System.Drawing.Drawing2D.GraphicsPath GetPath(Rectangle rect)
		{
			return ExclusiveSplit.StaticGetPath(rect);
		}

		public override Point GetProblemAnchor()
		{
			return ExclusiveSplit.GetProblemAnchor(GetRectangle());
		}

		public ExclusiveMerge(IMicroflowObjectCollection container, Location relativeMiddlePoint) : base(container, relativeMiddlePoint)
		{
			// Stores a 90x60 size through the undo manager when the merge is created.
			UndoManager.JustDo(this, () =>
            {
                Dimensions newDim = new Dimensions(90, 60);
                SizeStorage = newDim;
                return newDim;
            });
		}

		[UsedImplicitly]
		private ExclusiveMerge(IMicroflowObjectCollection container) : this(container, Location.Empty) {}

		public override string GetHelpPageName()
		{
			return "merge";
		}
	}
}
