/*
 * A loop activity on the flow diagram, with its own nested collection of objects that form the
 * loop body. It reads a list variable from scope and exposes a typed iterator variable to the
 * body. Its persisted properties live in undo-aware fields that the setters change through
 * UndoManager.PropDo, so each edit can be undone. Connection rules confine sequence flows to the
 * loop's own container, with at most one incoming and one outgoing. Check validates the variables,
 * the single body entry point and the error handling type, which depends on whether the owning
 * document is a nanoflow. Drawing, resizing and drag-and-drop also pass down to the nested
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Loops
	/// </summary>
	[UIName("Loop")]
	[ModelClass("Microflows", "LoopedActivity")]
	public class LoopedActivity : Activity, IVariableSource, IUseVariables, IPostprocess, IMicroflowOrLoop, IDragDropTarget, ICanThrowError, ICopyable, IDocumentedObject, IHasUsages, IHasTasks, IPostInsert
	{
		/// <summary>
		/// The loop fill is the only colour given an alpha value (230 of 255), so the loop body is
		/// painted slightly translucent.
		/// </summary>
		private static readonly Color loopOutlineColor = Color.FromArgb(130, 202, 222);
		private static readonly Color loopFillColor = Color.FromArgb(230, 250, 253, 254);
		private static readonly Color iteratorOutlineColor = Color.FromArgb(251, 205, 148);
		private static readonly Color iteratorFillColor = Color.FromArgb(254, 251, 217);

		/// <summary>
		/// The property setters write these only inside UndoManager.PropDo, so other code should
		/// change them through the public properties to stay undoable.
		/// </summary>
		private readonly UndoAware<ErrorHandlingType> _errorHandlingType;
		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<string> _variableName;
		private readonly UndoAware<string> _listVariable;

		/// <summary>
		/// Holds the objects inside the loop. It is created in the constructor, and model storage
		/// can replace it through ObjectCollectionStorage.
		/// </summary>
		private MicroflowObjectCollection objectCollection;

		public const string SUGGESTED_NAME = "Iterator";

		/// <summary>
		/// Starts with Rollback error handling, which a nanoflow does not allow. OnPostInsert and
		/// the nanoflow conversion swap in the default when the owning document rejects it.
		/// </summary>
		public LoopedActivity(IMicroflowObjectCollection container, Location middlePoint)
			: base(container, middlePoint, DEFAULT_SIZE)
		{
			objectCollection = new MicroflowObjectCollection(this);
			_errorHandlingType = new UndoAware<ErrorHandlingType>(this, ErrorHandlingType.Rollback);
			
			_documentation = new UndoAware<string>(this, "");
			_listVariable = new UndoAware<string>(this, "");
			_variableName = new UndoAware<string>(this, "");
		}

		public LoopedActivity(IMicroflowObjectCollection container)
			: this(container, Location.Empty)
		{

		}

		/// <summary>
		/// Casts the container to the concrete MicroflowObjectCollection, so any other non-null
		/// container type throws InvalidCastException. The loop starts at Location.Empty.
		/// </summary>
		[StorageConstructor]
		public static IStorageObject Construct(IStorageObject container)
		{
			return new LoopedActivity((MicroflowObjectCollection)container, Location.Empty);
		}

		/// <summary>
		/// Used both as the initial size given to the base constructor and as DefaultSize.
		/// </summary>
		private static readonly Size DEFAULT_SIZE = new Size(300, 200);

		[Browsable(false), ModelProperty("ObjectCollection", RetentionType.Weak)]
		internal MicroflowObjectCollection ObjectCollectionStorage
		{
			get { return objectCollection; }
			set { objectCollection = value; }
		}

		public IMicroflowObjectCollection ObjectCollection
		{
			get { return ObjectCollectionStorage; }
		}
		
		[ModelProperty("Documentation", RetentionType.Required)]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { UndoManager.PropDo(this, "documentation", () => _documentation.Value = value); }
		}

		public IEnumerable<IMicroflowObject> Objects
		{
			get { return ObjectCollection.Objects; }
		}

		[ModelProperty("ListVariableName", RetentionType.Weak)]
		public string ListVariableName
		{
			get { return _listVariable.Value; }
			set { UndoManager.PropDo(this, "list variable", () => _listVariable.Value = value); }
		}

		[ModelProperty("IteratorVariableName", RetentionType.Weak)]
		public string VariableName
		{
			get { return _variableName.Value; }
			set { UndoManager.PropDo(this, "iterator variable name", () => _variableName.Value = value); }
		}

		/// <summary>
		/// Looks up the list variable by name among the scope variables. For a list of some entity,
		/// the iterator is a single object of that entity. An unmatched name or a non-list variable
		/// gives Unknown.
		/// </summary>
		public DataType VariableDataType
		{
			get
			{
				Variable listVariable = this.ScopeVariables.Find(v => v.Name == ListVariableName);

				if (listVariable == null || !listVariable.DataType.IsList)
				{
					return DataType.Unknown;
				}

				return DataType.Object(listVariable.DataType.EntityId);
			}
		}

		/// <summary>
		/// Returns null while no iterator name is set, so callers must allow for a loop that adds
		/// no variable. Otherwise the variable takes VariableDataType, which is Unknown until the
		/// list variable resolves.
		/// </summary>
		public Variable CreateLoopVariable()
		{
			if (VariableName == "")
			{
				return null;
			}

			return new Variable(VariableName, VariableDataType, true);
		}
		
		public override ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new LoopedActivityForm(this), this);
		}

		internal override void EditProperties()
		{
			new LoopedActivityForm(this).ShowDialogInTransaction(this, "edit loop");
		}

		/// <summary>
		/// The checks run in order: an attached flow passes, a self-connection is refused,
		/// annotation flows pass, and sequence flows are then limited to one that comes from the
		/// same container.
		/// </summary>
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			// already connected
			if (GetIncomingFlows().Contains(flow))
			{
				return true;
			}

			// do not allow self referencing most likely due to lassoselect
			if (flow.Origin == this)
			{
				return false;
			}

			if (flow is AnnotationFlow)
			{
				return true;
			}

			// A flow that is neither an annotation nor a sequence flow gives null here. It is then
			// accepted only while the loop has no incoming sequence flow.
			SequenceFlow sequenceFlow = flow as SequenceFlow;

			// Iterator can have only one sequence flow incoming. If this flow is not the first, don't allow.
			List<SequenceFlow> incomingSequenceFlows = GetIncomingSequenceFlows();
			// Example: with sequence flow A already incoming, re-checking A gets past this test,
			// but a new flow B is refused.
			if (incomingSequenceFlows.Count > 0 && incomingSequenceFlows[0] != sequenceFlow)
			{
				return false;
			}

			// A sequence flow with no origin set is accepted. Otherwise its origin must be in the
			// loop's own container, so flows never cross the loop's boundary from outside.
			return sequenceFlow?.Origin == null || sequenceFlow.Origin.Container == Container;
		}

		/// <summary>
		/// Annotation flows may enter a loop but never leave it. Only one outgoing sequence flow is
		/// allowed, and the flow already in that slot still passes when re-checked.
		/// </summary>
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			if (flow is AnnotationFlow)
			{
				return false;
			}

			// do not allow self referencing most likely due to lassoselect
			if (flow.Destination == this) 
			{
				return false; 
			}

			// cannot have a reference to a destination that is not in this same object collection
			SequenceFlow sequenceFlow = flow as SequenceFlow;
			if (sequenceFlow != null && sequenceFlow.Destination != null && sequenceFlow.Destination.Container != Container)
			{
				return false;
			}

			// already is an outgoing flow
			List<SequenceFlow> outgoingFlows = GetOutgoingSequenceFlows();
			return outgoingFlows.Count == 0 ||
				(outgoingFlows.Count == 1 && outgoingFlows[0] == flow);
		}

		/// <summary>
		/// Reports exactly one missing flow when the loop has no outgoing sequence flow. Under
		/// Continue error handling, that entry carries the error handling type.
		/// </summary>
		public override IReadOnlyList< MissingMicroflowObjectFlow > GatherMissingFlows()
		{
			List< MissingMicroflowObjectFlow > missingFlows = new List< MissingMicroflowObjectFlow >();

			if( GetOutgoingSequenceFlows( true ).Count == 0 )
			{
				missingFlows.Add( ErrorHandlingType == ErrorHandlingType.Continue 
					? new MissingMicroflowObjectFlow( ErrorHandlingType ) 
					: new MissingMicroflowObjectFlow() );
			}

			return missingFlows;
		}

		/// <summary>
		/// These are the entry points of the loop body. Unlike the start-object rule in Check,
		/// annotations are not filtered out here.
		/// </summary>
		private IEnumerable<IMicroflowObject> GetNextFlowObjects()
		{
			return Objects.Where(obj => obj.GetIncomingSequenceFlows().Count == 0);
		}

		/// <summary>
		/// Collects the body's actions first, starting from each entry object and passing the same
		/// visitedObjects set along, then appends the base implementation's actions.
		/// </summary>
		internal override IEnumerable<MicroflowAction> GetActionsDepthFirstInner(HashSet<IMicroflowObject> visitedObjects)
		{
			return GetNextFlowObjects().SelectMany(start => start.GetActionsDepthFirst(visitedObjects))
				.Concat(base.GetActionsDepthFirstInner(visitedObjects));
		}

		/// <summary>
		/// Wraps ListVariableName in a get/set pointer, so writing through it goes through the
		/// undoable setter, then appends the breakpoint's variables. The iterator name is not
		/// included.
		/// </summary>
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				return ObjectUtil.Singleton(PointerUtil.New(
					get: () => ListVariableName,
					set: v => ListVariableName = v
				)).Concat(Breakpoint.GetVariables(this));
			}
		}

		/// <summary>
		/// A flow between two body objects shows up once from each end, so the Contains check keeps
		/// each flow once. That linear search makes the cost grow with the square of the flow
		/// count.
		/// </summary>
		public List<Flow> GetInternalFlows()
		{
			List<Flow> internalFlows = new List<Flow>();
			foreach (IMicroflowObject obj in objectCollection.GetAllMicroflowObjects(true))
			{
				foreach (Flow flow in obj.GetOutgoingFlows())
				{
					if (!internalFlows.Contains(flow))
						internalFlows.Add(flow);
				}
				foreach (Flow flow in obj.GetIncomingFlows())
				{
					if (!internalFlows.Contains(flow))
						internalFlows.Add(flow);
				}
			}
			return internalFlows;
		}

		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			Breakpoint.CollectUsages(this, usages);
		}

		/// <summary>
		/// Reports, in order: an unsupported error handling type, a missing or non-list list
		/// variable, a missing iterator name, and more than one body entry point. It then checks
		/// every body object and the breakpoint.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
			{
				problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED).At(this);
			}

			if (ListVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0099__LIST_VARIABLE_PROPERTY_REQUIRED).At(this);
			}
			else
			{
				Variable listVariable = FindScopeVariable(ListVariableName);

				if (!listVariable.DataType.IsList)
				{
					problems.AddError(ProblemDescriptions.CE0100__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LIST(listVariable.Name, listVariable.DataType.ToString())).At(this);
				}
			}

			if (VariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0101__VARIABLE_NAME_PROPERTY_REQUIRED__LOOPEDACTIVITY).At(this);
			}

			// loop cannot have more than one activity that does not have a incoming sequence flow
			var predicate = new Func<IMicroflowObject, bool>(
				obj => obj.GetIncomingSequenceFlows().Count == 0 && !(obj is Annotation)
				);

            var loopStartObjects = Objects.Where(predicate).ToList();
			// Because annotations are excluded, a body with one entry activity plus a loose
			// annotation passes. Example: two activities without incoming flows trigger the error,
			// and both are marked.
			if (loopStartObjects.Count > 1)
			{
				problems.AddError(ProblemDescriptions.CE0102__LOOP_SHOULD_ONLY_HAVE_ONE_START_EVENT).AtMany(loopStartObjects);
			}

			// Body objects are checked from here, so their problems surface as part of checking
			// the loop.
			foreach (IMicroflowObject obj in Objects)
			{
				obj.Check(problems);
			}

			Breakpoint.Check(this, problems);
		}

		public void Postprocess()
		{
			Breakpoint.PostprocessCondition(this);
		}

		/// <summary>
		/// The allowed types depend on the document that now owns the loop. A disallowed type, such
		/// as the constructor's Rollback inside a nanoflow, is replaced with the default.
		/// </summary>
		public void OnPostInsert()
		{
			if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
			{
				ErrorHandlingType = DefaultErrorHandlingType;
			}
		}

		#region IDragDropTarget Members

		/// <summary>
		/// Drops are forwarded to the nested collection, so anything dropped on the loop becomes a
		/// body object.
		/// </summary>
		public Result Accepts(object obj)
		{
			return objectCollection.Accepts(obj);
		}

		public void Drop(object obj, Point location)
		{
			objectCollection.Drop(obj, location);
		}

		public bool ThrowsCustomError
		{
			get { return false; }
		}

		#endregion

		[ModelProperty("ErrorHandlingType", RetentionType.Weak)]
		public ErrorHandlingType ErrorHandlingType
		{
			get
			{
				return _errorHandlingType.Value;
			}
			set
			{
				UndoManager.PropDo(this, "error handling type", () => _errorHandlingType.Value = value);
			}
		}
		
		public ErrorHandlingType DefaultErrorHandlingType
		{
			get { return MicroflowUtil.GetDefaultErrorHandlingType(this); }
		}
		
		/// <summary>
		/// Nanoflow loops allow only Abort, and every other document allows Rollback and Continue,
		/// so Check flags Abort outside nanoflows. Each call builds a new list.
		/// </summary>
		public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes()
		{
			if (GetDocument() is Nanoflow)
			{
				return new List<ErrorHandlingType> { ErrorHandlingType.Abort };
			}

			return new List<ErrorHandlingType> { ErrorHandlingType.Rollback, ErrorHandlingType.Continue };
		}

		#region ICopyable
		public bool CanBeCopied()
		{
			return true;
		}

		/// <summary>
		/// Casts the container to IStorageObject for Replicator, so a container that is not a
		/// storage object throws InvalidCastException.
		/// </summary>
		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, (IStorageObject)Container, typeof(MicroflowObjectCollection));
		}
		#endregion

		public override string GetHelpPageName()
		{
			return "loop";
		}

		/// <summary>
		/// Grid-snaps the click point once and builds the context menu from it: the Add menu, the
		/// error handling dialog, breakpoint tasks, a Select loop entry and the flow refactorings.
		/// </summary>
		public void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
		{
			Point gridLocation = Util.SnapToGrid(location);

			RegisterAddMenuTasks(registry, gridLocation);

			registry.RegisterCategory("error", 1);
			registry.RegisterAction("Set error handling...", Result.Success<Action>(() =>
			{
				new SetErrorHandlingForm(this).ShowDialogInTransaction(this, "set error handling");
			}), "error", null, Keys.None, false);

			Breakpoint.RegisterTasks(this, registry);
			
			// needed to force highlight
			registry.RegisterCategory("selectLoop", 3);
			// The action does nothing when run; registering it is what matters.
			registry.RegisterAction("Select loop", Result.Success<Action>(() => { }), "selectLoop", null, Keys.None, false);

			RegisterInsertDetachFlow(registry);
			RegisterExtractFlowRefactoring(registry, tabbedEditor);
		}

		/// <summary>
		/// Offers Continue and Break events next to activities, decisions, nested loops and
		/// annotations. Each is created at the snapped click point inside this loop.
		/// </summary>
		private void RegisterAddMenuTasks(TaskRegistry registry, Point gridLocation)
		{
			registry.RegisterCategory("add", 0);
			var addMenu = registry.RegisterMenu("add", "Add");

			addMenu.RegisterCategory("event", 0);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "event", typeof(ContinueEvent), "Continue event", MicroflowBase.continueIcon);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "event", typeof(BreakEvent), "Break event", MicroflowBase.breakIcon);

			addMenu.RegisterCategory("activity", 0.5f);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "activity", typeof(ActionActivity), "Activity", MicroflowBase.activityIcon);

			addMenu.RegisterCategory("decisions", 1);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "decisions", typeof(ExclusiveSplit), "Decision", MicroflowBase.gatewayIcon);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "decisions", typeof(ExclusiveMerge), "Merge", MicroflowBase.gatewayMergeIcon);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "decisions", typeof(InheritanceSplit), "Object type decision", MicroflowBase.gatewayInheritanceIcon);

			addMenu.RegisterCategory("loop", 2);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "loop", typeof(LoopedActivity), "Loop", MicroflowBase.loopIcon);

			addMenu.RegisterCategory("misc", 3);
			MicroflowUtil.RegisterAction(this, addMenu, gridLocation, "misc", typeof(Annotation), "Annotation", MicroflowBase.annotationIcon);
		}

		internal override Size DefaultSize
		{
			get { return DEFAULT_SIZE; }
		}

		protected override Size MinimumSize
		{
			get { return new Size(50,50); }
		}

		[Browsable(false)]
		public Point Location
		{
			get { return GetRectangle().Location; }
		}

		/// <summary>
		/// Paints in layers: the outline and fill, then the body objects over them, then the
		/// iterator badge, and last the breakpoint marker 10 px in from the right edge and 6 px
		/// above the top.
		/// </summary>
		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Rectangle rect = GetRectangle(offset);

			DrawOutline(g, rect);

			objectCollection.Draw(g, offset, highlightInfo);

			DrawIterator(g, offset, highlightInfo);

			Breakpoint.DrawBreakpointImage(this, g, rect.Right - 10, rect.Top - 6);
		}

		/// <summary>
		/// The badge uses the parameter shape with a 1 px outline, against 2 px for the loop. The
		/// iterator name is highlighted when highlightInfo asks for this loop's variable.
		/// </summary>
		private void DrawIterator(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			var iteratorRectangle = GetIteratorRectangle(offset);

			using (GraphicsPath path = MicroflowParameter.StaticGetPath(iteratorRectangle))
			{
				GraphicsUtil.DrawAndFillPath(g, path, iteratorOutlineColor, iteratorFillColor, 1f, false);
			}

			VariableSourceUtil.DrawVariableNameAndType(g, iteratorRectangle, VariableName, VariableDataType, highlightInfo.ShouldHighlightVariable(this, this.VariableName));
			
			g.DrawImage(Icons.LoopGrey_Unscaled, new Point(iteratorRectangle.X + 4, iteratorRectangle.Y + 8));
		}

		/// <summary>
		/// A fixed 30 by 30 square set 20 px in from the loop's top-left corner. Example: a loop at
		/// (100, 50) puts the badge at (120, 70).
		/// </summary>
		private Rectangle GetIteratorRectangle(Size offset)
		{
			Rectangle rect = GetRectangle(offset);
			return new Rectangle(rect.X + 20, rect.Y + 20, 30, 30);
		}

		private void DrawOutline(Graphics g, Rectangle rect)
		{
			CaptionFormat.Alignment = StringAlignment.Near;
			CaptionFormat.LineAlignment = StringAlignment.Near;

			using (GraphicsPath path = GetPath(rect))
				GraphicsUtil.DrawAndFillPath(g, path, loopOutlineColor, loopFillColor, 2f, false);
		}

		/// <summary>
		/// Runs as one undoable step. It applies the new size and centre and brings the loop to the
		/// front. It then moves each child by how far the top or left edge moved, with Shift moving
		/// children on both axes.
		/// </summary>
		internal override void Resize(System.Drawing.Rectangle outlineRectangle, DragHandle nearestHandle, bool shiftPressed)
		{
			UndoManager.Do(Container, "resize flow object", () =>
			{
				Rectangle existingContentRectangle = GetRectangle();

				// Example: dragging the top-left corner from (100, 100) to (80, 90) gives deltaX
				// 20 and deltaY 10, so each child moves by (+20, +10).
				int deltaY = existingContentRectangle.Top - outlineRectangle.Top;
				int deltaX = existingContentRectangle.Left - outlineRectangle.Left;

				Size = outlineRectangle.Size;
				SetMiddlePoint(Util.GetMiddlePoint(outlineRectangle));
				ContainerInternal.MoveToFront(this, outlineRectangle);

				foreach (IMicroflowObject child in ObjectCollection.Objects)
				{
					Point location = child.GetMiddlePoint();

					if (shiftPressed || nearestHandle == DragHandle.TopLeft || nearestHandle == DragHandle.TopRight)
						child.SetMiddlePoint(new Point(location.X, location.Y + deltaY));

					// The middle point is read again so the X shift builds on the Y shift just
					// applied instead of restoring the old Y.
					location = child.GetMiddlePoint();
					if (shiftPressed || nearestHandle == DragHandle.BottomLeft || nearestHandle == DragHandle.TopLeft)
						child.SetMiddlePoint(new Point(location.X + deltaX, location.Y));
				}
			});
		}

		/// <summary>
		/// Placed at the loop's top-left corner, shifted by offset, and sized to the dragger icon
		/// scaled for the zoom level, so it covers that corner rather than the whole loop.
		/// </summary>
		private Rectangle GetSelectionRectangle(Size offset, int zoomPercentage)
		{
			Rectangle rect = GetRectangle();
			rect.X += offset.Width;
			rect.Y += offset.Height;

			Image resizingDragger = Icons.Dragger_Unscaled;
			rect.Width = Util.AdjustForZoomOut(zoomPercentage, resizingDragger.Width);
			rect.Height = Util.AdjustForZoomOut(zoomPercentage, resizingDragger.Height);

			return rect;
		}

		internal Rectangle GetSelectionRectangle(int zoomPercentage)
		{
			return GetSelectionRectangle(Size.Empty, zoomPercentage);
		}

		/// <summary>
		/// With children present, returns their bounding box and ignores keepMiddlePoint and
		/// handle. The names are swapped: right ends as the smallest child Left and left as the
		/// largest child Right. Example: children spanning x 120–180, y 60–90 and x 200–260, y
		/// 100–140 give (120, 60, 140, 80).
		/// </summary>
		internal override Rectangle GetMinimumRectangle(bool keepMiddlePoint, DragHandle handle)
		{
			Rectangle rect = GetRectangle();

			// Each bound starts at the opposite edge of the loop, so any child inside the loop
			// replaces it.
			int top = rect.Bottom;
			int right = rect.Right;
			int bottom = rect.Top;
			int left = rect.Left;

			if (!ObjectCollection.Objects.Any())
			{
				return base.GetMinimumRectangle(keepMiddlePoint, handle);
			}

			foreach (IMicroflowObject child in ObjectCollection.Objects)
			{
				Rectangle childRectangle = child.GetRectangle();

				top = Math.Min(childRectangle.Top, top);
				right = Math.Min(childRectangle.Left, right);
				bottom = Math.Max(childRectangle.Bottom, bottom);
				left = Math.Max(childRectangle.Right, left);
			}

			return new Rectangle(right, top, left - right, bottom - top);
		}
	}
}
