/*
 * Models a microflow's fixed-size end point, which may hold a return value expression. That
 * expression is checked, post-processed, summarised on the canvas and scanned for variable usages.
 * Its expression context is always built from the enclosing microflow, the variables in scope and
 * the microflow's return type, both for editing and in Postprocess. Flow rules allow only a single
 * incoming sequence flow, from the same collection, and no outgoing flows. Breakpoint helpers are
 * called from the context menu, post-processing, usages, variables, checks and drawing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "EndEvent", SdkName="Microflows$EndEvent")]
	public sealed class EndEvent : MicroflowObject, IUseVariables, IUseVariableBase, ICopyable, IDocumentedObject, IPostprocess, IEndEvent, IHasUsages
	{
		private const int DEFAULT_WIDTH = 20;

		private const int DEFAULT_HEIGHT = 20;

		public const string DEFAULT_DOCUMENTATION = "";

		private static readonly Size DEFAULT_SIZE = new Size(20, 20);

		private readonly UndoAware<MicroflowExpression> _returnValue;

		private readonly UndoAware<Zenranix.Modeler.Expressions.Expression> _returnValueModel;

		private readonly UndoAware<string> _documentation;

		internal override bool IsResizable
		{
			get
			{
				return false;
			}
		}

		public override ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new EndEventPropertyGridSpec(this), this);
		}

		/// <summary>
		/// The context for editing the return value: the variables in scope at this event, with the
		/// microflow's return type as the single expected type.
		/// </summary>
		public IMicroflowExpressionContext GetMicroflowExpressionContext()
		{
			MicroflowBase microflow = this.GetMicroflow();
			IEnumerable<Variable> scopeVariables = this.ScopeVariables;
			DataType[] returnType = new DataType[] { microflow.ReturnType };
			return microflow.CreateExpressionContext(scopeVariables, returnType);
		}

		/// <summary>
		/// Non-sequence flows, and sequence flows without an origin yet, are accepted outright.
		/// Otherwise there must be no incoming sequence flow yet, or this flow must be the first
		/// one. Its origin must also share this event's collection, and no other incoming flow may
		/// come from the same origin. A second sequence flow into an end event that already has one
		/// is therefore refused.
		/// </summary>
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			SequenceFlow sequenceFlow = flow as SequenceFlow;
			List<SequenceFlow> list = this.GetIncomingSequenceFlows();
			if (sequenceFlow == null || sequenceFlow.Origin == null)
			{
				return true;
			}
			if (list.Count > 0 && list[0] != sequenceFlow)
			{
				return false;
			}
			IMicroflowObject origin = sequenceFlow.Origin;
			if (origin.Container != base.Container)
			{
				return false;
			}
			return list.All((SequenceFlow incomingFlow) => {
				if (incomingFlow == flow)
				{
					return true;
				}
				return incomingFlow.Origin != flow.Origin;
			});
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			return false;
		}

		internal override void EditProperties()
		{
			FormSpecUtil.ShowEtoDialogInTransaction(new EndEventForm(this), this, "edit end event");
		}

		/// <summary>
		/// Gives short text for the canvas. It returns "" with no return value, the value name for
		/// an enumeration value, and the full trimmed text for variables and tokens. Any other text
		/// is shown only if it has at most 10 characters: "10 + 20" stays, but "10 + 20 + 30" (12
		/// characters) becomes "Expression".
		/// </summary>
		public string GetExpressionSummary()
		{
			if (this.ReturnValue == null)
			{
				return "";
			}
			if (this.ReturnValue.IsEnumerationValue)
			{
				return this.ReturnValue.GetEnumerationValueName();
			}
			if ((this.ReturnValue.IsVariable ? false : !this.ReturnValue.IsToken))
			{
				string str = this.ReturnValue.ToString().Trim();
				if (str.Length > 10)
				{
					return "Expression";
				}
				return str;
			}
			return this.ReturnValue.ToString().Trim();
		}

		/// <summary>
		/// Adds the breakpoint entries after the base class's menu items.
		/// </summary>
		public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			List<MenuItemModel> menuItems = base.GetExtraContextMenuItems(editor, locationX, locationY);
			Breakpoint.AddContextMenuItems(this, menuItems);
			return menuItems;
		}

		/// <summary>
		/// Resolves the return value against the same context that GetMicroflowExpressionContext
		/// builds, then lets the breakpoint post-process its condition; with no return value, only
		/// the first step is skipped.
		/// </summary>
		public void Postprocess()
		{
			if (this.ReturnValue != null)
			{
				MicroflowExpression microflowExpression = this.ReturnValue;
				MicroflowBase microflow = this.GetMicroflow();
				IEnumerable<Variable> scopeVariables = this.ScopeVariables;
				DataType[] returnType = new DataType[] { microflow.ReturnType };
				microflowExpression.PostProcess(microflow.CreateExpressionContext(scopeVariables, returnType));
			}
			Breakpoint.PostprocessCondition(this);
		}

		/// <summary>
		/// Wraps the callback in one UsagesInfo, so return value usages and breakpoint usages
		/// report through the same collector.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			var usages = new UsagesInfo(addUsage);
			this.CollectUsages(usages);
			Breakpoint.CollectUsages(this, usages);
		}

		/// <summary>
		/// A return value is required whenever the microflow's return type is not void; in void
		/// microflows an existing return value is not checked at all. Placing the event inside a
		/// looped activity is an error whatever the return type.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (this.GetMicroflow().ReturnType.Kind != DataTypeKind.Void)
			{
				if (this.ReturnValue != null)
				{
					this.ReturnValue.Check(this, problems, "");
				}
				else
				{
					problems.AddError(ProblemDescriptions.CE0067__VARIABLE_PROPERTY_REQUIRED__ENDEVENT).At(this);
				}
			}
			object obj = this.ContainerInternal.Container;
			if (obj is LoopedActivity)
			{
				problems.AddError(ProblemDescriptions.CE0068__END_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP).At(this);
			}
			Breakpoint.Check(this, problems);
		}

		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// The pointer lets the variable helper both read and replace ReturnValue;
				// breakpoint variables are added after it.
				return MicroflowExpression.GetVariables(this, PointerUtil.New<MicroflowExpression>(() => this.ReturnValue, (MicroflowExpression v) => {
					this.ReturnValue = v;
				})).Concat(Breakpoint.GetVariables(this));
			}
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy<EndEvent>(this, this.Container, typeof(MicroflowObjectCollection));
		}

		public override bool Contains(Point point)
		{
			// Hit-test on the ellipse path, so clicks in the corners of the bounding square miss.
			return this.GetPath(this.GetRectangle()).IsVisible(point);
		}

		public override GraphicsPath GetPath(Rectangle rect)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddEllipse(rect);
			return graphicsPath;
		}

		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Rectangle rectangle = this.GetRectangle(offset);
            	using (GraphicsPath path = new GraphicsPath())
            	{
            		path.AddEllipse(rectangle);
            		// Red outline with a pink fill; the return summary and the return type are
            		// drawn next to the circle, and the breakpoint image near the top right.
            		GraphicsUtil.DrawAndFillPath(g, path, Color.FromArgb(237, 28, 36), Color.FromArgb(246, 141, 145), 2f, false);
            	}
            	string expressionSummary = this.GetExpressionSummary();
            	VariableSourceUtil.DrawVariableNameAndType(g, rectangle, expressionSummary, this.ContainerInternal.GetMicroflow().ReturnType, false);
            	Breakpoint.DrawBreakpointImage(this, g, rectangle.Right - 10, rectangle.Top - 6);
		}

		internal override System.Drawing.Size DefaultSize
		{
			get
			{
				return DEFAULT_SIZE;
			}
		}

		public EndEvent(IMicroflowObjectCollection container, Location relativeMiddlePoint) : base(container, relativeMiddlePoint)
		{
			// ReturnValue starts unset, which is why Check can report it as missing;
			// ReturnValueModel starts as a NoExpression tied to this event.
			this._returnValue = new UndoAware<MicroflowExpression>(this, null, false);
			this._returnValueModel = new UndoAware<Zenranix.Modeler.Expressions.Expression>(this, new NoExpression(this), false);
			this._documentation = new UndoAware<string>(this, "", false);
			UndoManager.JustDo<Dimensions>(this, () => {
				Dimensions dimension = new Dimensions(20, 20);
				this.SizeStorage = dimension;
				return dimension;
			});
		}

		[UsedImplicitly]
		public EndEvent(IMicroflowObjectCollection container) : this(container, Location.Empty)
		{
		}

		[ModelProperty("ReturnValue", RetentionType.Storage, SdkName="returnValue", Optional=true)]
		public MicroflowExpression ReturnValue
		{
			get
			{
				return this._returnValue.Value;
			}
			set
			{
				this._returnValue.Value = value;
			}
		}

		[ModelProperty("ReturnValueModel", RetentionType.Model, SdkName="returnValueModel")]
		public Zenranix.Modeler.Expressions.Expression ReturnValueModel
		{
			get
			{
				return this._returnValueModel.Value;
			}
			set
			{
				// Null is rejected; an accepted expression is stored first and then given this
				// event as its container.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this._returnValueModel.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Documentation", RetentionType.Model, SdkName="documentation")]
		public string Documentation
		{
			get
			{
				return this._documentation.Value;
			}
			set
			{
				this._documentation.Value = value;
			}
		}

		/// <summary>
		/// Records only the return value's usages, under the label "Return value"; with no return
		/// value nothing is recorded.
		/// </summary>
		public void CollectUsages(UsagesInfo usages)
		{
			if (this.ReturnValue != null)
			{
				this.ReturnValue.CollectUsages(this, usages, "Return value");
			}
		}

		public override string GetHelpPageName()
		{
			return "end-event";
		}
	}
}
