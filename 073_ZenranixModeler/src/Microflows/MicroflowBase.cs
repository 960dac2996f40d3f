/*
 * Abstract base for microflow-style documents. It owns an object collection, a flow list, a return
 * type and a mark-as-used flag, each held in an undo-aware wrapper, and routes its edits through
 * UndoManager. On top of that state it resolves, names and renames variables across every object,
 * including objects nested in loops, and it hit-tests and draws flows for the editor. It also
 * crops a selection into a copied microflow and validates the whole document in Check. Subclasses
 * supply the predefined variables, allowed return types, allowed objects and actions, and
 * expression contexts.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "MicroflowBase", SdkName="Microflows$MicroflowBase")]
	public abstract class MicroflowBase : NamedDocument, IMicroflowOrLoop, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IHasTasks, IPostprocess, IDragDropTarget, IMicroflowBase, INamedDocument, IDocument, IStorageUnit, INamedDocumentObject, INamedObject, IDocumentedObject, IIdentifiable, ICopyable, IDeletable, ICheckable
	{
		public const bool DEFAULT_MARK_AS_USED = false;

		/// <summary>
		/// Holds the containment collection of microflow objects; the constructor creates it with
		/// this document as owner, and the storage setter replaces it.
		/// </summary>
		private readonly UndoAware<MicroflowObjectCollection> _objectCollection;

		/// <summary>
		/// Flow list owned by this document; public readers get copies through Flows, so only this
		/// class mutates it directly.
		/// </summary>
		private readonly UndoAwareList<Flow> flows;

		/// <summary>
		/// Stored return type; the constructor seeds it from GetDefaultReturnType, and ReturnType
		/// converts to and from DataType.
		/// </summary>
		private readonly UndoAware<DataTypeStorage> _microflowReturnType;

		private readonly UndoAware<bool> _markAsUsed;

		/// <summary>
		/// The eight data kinds permitted for parameters; GetAllowedParameterTypes hands out this
		/// shared instance.
		/// </summary>
		private static readonly IList<DataTypeKind> ALLOWED_PARAMETER_TYPES = new List<DataTypeKind> { DataTypeKind.Object, DataTypeKind.List, DataTypeKind.Boolean, DataTypeKind.DateTime, DataTypeKind.Decimal, DataTypeKind.Enumeration, DataTypeKind.Integer, DataTypeKind.String };

		/// <summary>
		/// Shared toolbar and menu images; RegisterTasks passes them with each "Add" entry.
		/// </summary>
		public static readonly Image gatewayIcon = Icons.Decision;

		public static readonly Image gatewayInheritanceIcon = Icons.DecisionObjectType;

		public static readonly Image gatewayMergeIcon = Icons.DecisionMerge;

		public static readonly Image annotationIcon = Icons.Annotate;

		public static readonly Image inputObjectIcon = Icons.InputObject;

		public static readonly Image loopIcon = Icons.LoopedActivity;

		public static readonly Image breakIcon = Icons.EventBreak;

		public static readonly Image continueIcon = Icons.EventContinue;

		public static readonly Image endIcon = Icons.EventEnd;

		public static readonly Image errorIcon = Icons.EventError;

		public static readonly Image startIcon = Icons.EventStart;

		public static readonly Image activityIcon = Icons.Activity;

		[ModelProperty("ObjectCollection", RetentionType.Containment, SdkName="objectCollection")]
		private MicroflowObjectCollection ObjectCollectionStorage
		{
			get
			{
				return this._objectCollection.Value;
			}
			// Rejects null and re-parents the new collection to this document, so the collection
			// can reach its owning document.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this._objectCollection.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Flows", RetentionType.Storage, SdkName="flows", Mergeable=true)]
		private IList<Flow> FlowsStorage
		{
			get
			{
				return this.flows;
			}
		}

		/// <summary>
		/// Read-only model view containing only the sequence flows, recomputed from the flow list
		/// on each read.
		/// </summary>
		[ModelProperty("SequenceFlows", RetentionType.ReadOnly, SdkName="sequenceFlows")]
		private IList<SequenceFlow> RuntimeSequenceFlows
		{
			get
			{
				return this.GetRuntimeSequenceFlows();
			}
		}

		[ModelProperty("MicroflowReturnType", RetentionType.Storage, SdkName="microflowReturnType", IsPublic=true)]
		protected DataTypeStorage MicroflowReturnTypeStorage
		{
			get
			{
				return this._microflowReturnType.Value;
			}
			// Like the object collection setter, rejects null and sets the storage's container to
			// this document.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this._microflowReturnType.Value = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// Read-only model value that round-trips the stored type through DataType and back to its
		/// storage string.
		/// </summary>
		[ModelProperty("ReturnType", RetentionType.ReadOnly, SdkName="microflowReturnTypeRuntime")]
		private string MicroflowReturnTypeRuntime
		{
			get
			{
				return this.GetMicroflowReturnTypeRuntime();
			}
		}

		[ModelProperty("MarkAsUsed", RetentionType.Storage, SdkName="markAsUsed")]
		public bool MarkAsUsed
		{
			get
			{
				return this._markAsUsed.Value;
			}
			set
			{
				this._markAsUsed.Value = value;
			}
		}

		/// <summary>
		/// Implicit use is driven solely by the MarkAsUsed flag.
		/// </summary>
		public override bool UsedImplicitly
		{
			get
			{
				return this.MarkAsUsed;
			}
		}

		public IMicroflowObjectCollection ObjectCollection
		{
			get
			{
				return this.ObjectCollectionStorage;
			}
		}

		/// <summary>
		/// Returns a fresh copy, so callers can enumerate it while flows are added or removed, and
		/// changes to the copy do not reach the document.
		/// </summary>
		public IList<Flow> Flows
		{
			get
			{
				return new List<Flow>(this.flows);
			}
		}

		IList<IFlow> Zenranix.Modeler.Microflows.IMicroflowBase.Flows
		{
			get
			{
				return new List<IFlow>(this.flows);
			}
		}

		/// <summary>
		/// Always the origin; the document itself has no position on the canvas.
		/// </summary>
		public System.Drawing.Point Location
		{
			get
			{
				return new System.Drawing.Point(0, 0);
			}
		}

		public Zenranix.Modeler.Common.DataType ReturnType
		{
			get
			{
				return this.MicroflowReturnTypeStorage.ToDataType();
			}
			// Builds new storage from the current storage and the new type; the storage setter
			// then re-parents it.
			set
			{
				this.MicroflowReturnTypeStorage = DataTypeStorageUtil.FromDataType(this.MicroflowReturnTypeStorage, value);
			}
		}

		public abstract ISet<Variable> PredefinedVariables
		{
			get;
		}

		/// <summary>
		/// Each wrapper receives this document as its owner so that changes can be tracked for
		/// undo; mark-as-used starts false.
		/// </summary>
		protected MicroflowBase(IFolder container, string name) : base(container, name)
		{
			this._objectCollection = new UndoAware<MicroflowObjectCollection>(this, new MicroflowObjectCollection(this), false);
			this.flows = new UndoAwareList<Flow>(this, false);
			this._microflowReturnType = new UndoAware<DataTypeStorage>(this, DataTypeStorageUtil.FromDataType(null, this.GetDefaultReturnType()), false);
			this._markAsUsed = new UndoAware<bool>(this, false, false);
		}

		/// <summary>
		/// Seeds a new document with a start event at (100,200) and an end event at (700,200),
		/// joined by one sequence flow. InitParametersAndReturnType depends on this end event
		/// existing.
		/// </summary>
		public void Init()
		{
			UndoManager.JustDo(this, () => {
				StartEvent location = new StartEvent(this.ObjectCollection, new Zenranix.Modeler.Common.Location(100, 200));
				EndEvent endEvent = new EndEvent(this.ObjectCollection, new Zenranix.Modeler.Common.Location(700, 200));
				this.ObjectCollection.AddMicroflowObject(location, location.GetRectangle());
				this.ObjectCollection.AddMicroflowObject(endEvent, endEvent.GetRectangle());
				this.AddFlow(new SequenceFlow(this, location, endEvent, 1, 3));
			});
		}

		/// <summary>
		/// Sets the flow's container before adding it, both inside one undoable "add flow" step.
		/// </summary>
		public void AddFlow(Flow flow)
		{
			UndoManager.Do(this, "add flow", () => {
				flow.Container = this;
				this.flows.Add(flow);
			});
		}

		/// <summary>
		/// Removes the flow as one undo step, labelled with the flow's type; the flow's container
		/// is left unchanged.
		/// </summary>
		public void RemoveFlow(Flow flow)
		{
			UndoManager.Do(this, string.Concat("remove ", Description.Type(flow, true)), () => {
				this.flows.Remove(flow);
			});
		}

		public abstract bool ActionIsAllowed(IMicroflowActionType actionType);

		public abstract IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes);

		public abstract IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc);

		/// <summary>
		/// Entry point that starts with an empty visited list; the list records documents already
		/// walked, for the collection's traversal.
		/// </summary>
		internal void ForeachObjectDo([CanBeNull] Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code)
		{
			this.ForeachObjectDo(stepIntoCallCode, code, new List<MicroflowBase>());
		}

		internal void ForeachObjectDo([CanBeNull] Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows)
		{
			// This document is recorded before its objects are walked.
			visitedMicroflows.Add(this);
			this.ObjectCollectionStorage.ForeachObjectDo(stepIntoCallCode, code, visitedMicroflows);
		}

		internal MicroflowObjectCollection FindCollectionAt(System.Drawing.Point location, IMicroflowObject dragObj)
		{
			return this.ObjectCollectionStorage.FindCollectionAt(location, dragObj);
		}

		/// <summary>
		/// Shrinks the rectangle by 5 pixels on every side before testing flows against it, so
		/// flows that only graze its edge are ignored. For example, (10,20,30,40) becomes
		/// (15,25,20,30). A null exclusion list means every flow is considered.
		/// </summary>
		private IEnumerable<Flow> FindFlowsAt(System.Drawing.Rectangle rectangle, IEnumerable<Flow> excludedFlows)
		{
			System.Drawing.Rectangle searchRectangle = new System.Drawing.Rectangle(rectangle.X + 5, rectangle.Y + 5, rectangle.Width - 10, rectangle.Height - 10);
			IEnumerable<Flow> obj = (excludedFlows == null ? this.Flows : this.Flows.Except<Flow>(excludedFlows));
			return obj.Where<Flow>((Flow flow) => flow.GoesThrough(searchRectangle));
		}

		/// <summary>
		/// Returns the first flow crossing the shrunken rectangle, in flow-list order, or null if
		/// none does.
		/// </summary>
		internal Flow FindFlowAt(System.Drawing.Rectangle rectangle, IEnumerable<Flow> excludedFlows = null)
		{
			return this.FindFlowsAt(rectangle, excludedFlows).FirstOrDefault<Flow>();
		}

		/// <summary>
		/// Among flows crossing the rectangle, picks the one nearest the point, provided its
		/// distance is under 50. For example, flows at distances 60 and 30 yield the one at 30. If
		/// none is under 50, the default tuple is returned and its Item1 is null.
		/// </summary>
		internal Flow FindClosestFlowAt(System.Drawing.Rectangle rectangle, System.Drawing.Point location, IEnumerable<Flow> excludedFlows)
		{
			return this.FindFlowsAt(rectangle, excludedFlows).Select<Flow, (Flow, float)>((Flow flow) => {
				return (flow, flow.GetDistance(location));
			}).OrderBy<(Flow, float), float>(((Flow ef, float e) flowDistance) => flowDistance.Item2).FirstOrDefault<(Flow, float)>(((Flow ef, float e) flowDistance) => (double)flowDistance.Item2 < 50).Item1;
		}

		/// <summary>
		/// A flow is drawn highlighted when it is the selection and in problem style when
		/// GetFlowProblem returns a value. Its curve is drawn in editable form only for a selected
		/// curved flow.
		/// </summary>
		internal void DrawFlows(Graphics g, Flow selection)
		{
			foreach (Flow flow in this.Flows)
			{
				System.Drawing.Pen flowColor = Flow.GetPen(flow, flow == selection, OptionUtil.IsNone<ProblemDescription>(flow.GetFlowProblem()), false);
				flow.Draw(g, flow.IsCurved && flow == selection, System.Drawing.Size.Empty, flowColor);
			}
		}

		/// <summary>
		/// Filters the copied flow list, so the returned list is independent of the document.
		/// </summary>
		public System.Collections.Generic.List<SequenceFlow> GetSequenceFlows()
		{
			return this.Flows.OfType<SequenceFlow>().ToList<SequenceFlow>();
		}

		private System.Collections.Generic.IList<SequenceFlow> GetRuntimeSequenceFlows()
		{
			return this.GetSequenceFlows();
		}

		/// <summary>
		/// An empty old name is ignored. Otherwise every object that uses variables, including
		/// objects inside loops, is updated in a single undo step.
		/// </summary>
		internal void RenameVariable(string oldName, string newName)
		{
			if (oldName == "")
			{
				return;
			}
			UndoManager.Do(this, string.Concat("rename variable '", oldName, "' to '", newName, "'"), () => {
				foreach (IMicroflowObject allMicroflowObject in this.GetAllMicroflowObjects(true))
				{
					IUseVariableBase item = allMicroflowObject as IUseVariableBase;
					if (item == null)
					{
						continue;
					}
					UseVariablesUtil.RenameVariable(item, oldName, newName);
				}
			});
		}

		/// <summary>
		/// Builds a name that clashes, ignoring case, with no predefined or defined variable. For
		/// example, prefix "Order" yields "Order", then "Order_2", "Order_3". With
		/// numberOneBehindFirst it tries "Order_1" first, then "Order_2". The first letter is
		/// lowercased first when the project setting asks for it.
		/// </summary>
		public string GetUniqueVariableName(string prefix, bool numberOneBehindFirst = false)
		{
			if (this.GetProject().Settings.ModelerProjectSettings.LowerCaseMicroflowVariables)
			{
				prefix = StringUtil.LowerCaseFirst(prefix);
			}
			IEnumerable<string> strs = 
				from v in this.PredefinedVariables
				select v.Name;
			System.Collections.Generic.HashSet<string> set = strs.Concat<string>(this.GetVariableNames()).ToSet<string>();
			string str = string.Concat(prefix, (numberOneBehindFirst ? "_1" : ""));
			int num = 2;
			while (set.ContainsIgnoreCase(str))
			{
				str = string.Concat(new object[] { prefix, "_", num++ });
			}
			return str;
		}

		/// <summary>
		/// Collects the names of every variable definition, nested ones included; duplicates are
		/// kept.
		/// </summary>
		internal System.Collections.Generic.List<string> GetVariableNames()
		{
			return (
				from v in this.GetAllMicroflowObjects(true).SelectNotNull<IMicroflowObject, VariableDefinition>(new Func<IMicroflowObject, VariableDefinition>(VariableSourceUtil.GetVariableDefinition))
				select v.Name).ToList<string>();
		}

		/// <summary>
		/// Compares names exactly against every parameter found by GetAll, nested ones included,
		/// without the name and type filter of GetParameters.
		/// </summary>
		internal bool IsInputVariable(string variableName)
		{
			foreach (MicroflowParameter all in this.GetAll<MicroflowParameter>())
			{
				if (all.Name != variableName)
				{
					continue;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Looks in predefined variables first, then returns the first object in traversal order
		/// that defines the name. An empty name yields null without searching.
		/// </summary>
		public Variable FindVariable(string name)
		{
			if (name == "")
			{
				return null;
			}
			Variable variable = this.PredefinedVariables.FirstOrDefault<Variable>((Variable v) => v.Name == name);
			if (variable != null)
			{
				return variable;
			}
			foreach (IMicroflowObject allMicroflowObject in this.GetAllMicroflowObjects(true))
			{
				VariableDefinition variableDefinition = VariableSourceUtil.GetVariableDefinition(allMicroflowObject);
				if (variableDefinition == null || !(variableDefinition.Name == name))
				{
					continue;
				}
				VariableDefinition variableDefinition1 = variableDefinition;
				DataType dataType = variableDefinition1.DataType;
				string str = variableDefinition1.Name;
				return new Variable(str, dataType, true);
			}
			return null;
		}

		/// <summary>
		/// Built from GetParameters, so it skips parameters with an empty name or an unknown type.
		/// The query is lazy and is evaluated on each enumeration.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Variable> GetInputVariables()
		{
			System.Collections.Generic.IEnumerable<Variable> variables = 
				from p in this.GetParameters()
				select new Variable(p.Name, p.Type, true);
			return variables;
		}

		/// <summary>
		/// Searches all objects, nested ones included, and returns a new list of those of type T.
		/// </summary>
		public System.Collections.Generic.IList<T> GetAll<T>()
		where T : IMicroflowObject
		{
			return this.GetAllMicroflowObjects(true).OfType<T>().ToList<T>();
		}

		/// <summary>
		/// Clears the return expression on every end event in the document.
		/// </summary>
		public void ClearReturnValues()
		{
			this.GetAll<EndEvent>().ForEach((EndEvent x) => {
				x.ReturnValue = null;
			});
		}

		internal System.Collections.Generic.List<IMicroflowObject> GetAllMicroflowObjects(bool includeContainers)
		{
			return this.ObjectCollectionStorage.GetAllMicroflowObjects(includeContainers);
		}

		/// <summary>
		/// With outsideIn, each loop comes before the loops inside it; otherwise after them. For
		/// example, loop A containing loop B gives [A, B] or [B, A].
		/// </summary>
		public System.Collections.Generic.List<LoopedActivity> GetAllNestedActivities(bool outsideIn)
		{
			System.Collections.Generic.List<LoopedActivity> loopedActivities = new System.Collections.Generic.List<LoopedActivity>();
			MicroflowBase.GetAllNestedActivities(loopedActivities, this.ObjectCollectionStorage, outsideIn);
			return loopedActivities;
		}

		/// <summary>
		/// Recursive walk of one collection that descends only into looped activities; other
		/// objects are skipped.
		/// </summary>
		private static void GetAllNestedActivities(System.Collections.Generic.List<LoopedActivity> result, MicroflowObjectCollection collection, bool outsideIn)
		{
			foreach (IMicroflowObject @object in collection.Objects)
			{
				LoopedActivity loopedActivity = @object as LoopedActivity;
				if (loopedActivity == null)
				{
					continue;
				}
				// Pre-order position: the loop is added before its children are visited.
				if (outsideIn)
				{
					result.Add(loopedActivity);
				}
				MicroflowBase.GetAllNestedActivities(result, loopedActivity.MicroflowObjectCollectionStorage, outsideIn);
				if (outsideIn)
				{
					// Post-order position: the loop is added after its children are visited.
					continue;
				}
				result.Add(loopedActivity);
			}
		}

		public System.Drawing.Rectangle GetRectangle()
		{
			return new System.Drawing.Rectangle(-1073741824, -1073741824, 2147483647, 2147483647);
		}

		/// <summary>
		/// Treats the point as the centre and uses integer division. For example, centre (100,50)
		/// with size (40,20) gives the rectangle (80,40,40,20).
		/// </summary>
		public static System.Drawing.Rectangle ComputeOutline(System.Drawing.Point middlePoint, System.Drawing.Size size)
		{
			int width = middlePoint.X - size.Width / 2;
			int height = middlePoint.Y - size.Height / 2;
			return new System.Drawing.Rectangle(width, height, size.Width, size.Height);
		}

		/// <summary>
		/// Places parameters in a row at y=0, starting at x=100 and stepping 120 (100, 220, 340…),
		/// and lowercases their first letter if the project setting asks for it. An unknown return
		/// type becomes Void.
		/// </summary>
		public void InitParametersAndReturnType(IEnumerable<Zenranix.Modeler.Common.NameAndType> newParameters, DataType newReturnType)
		{
			int num = 100;
			foreach (Zenranix.Modeler.Common.NameAndType newParameter in newParameters)
			{
				string name = newParameter.Name;
				if (this.GetProject().Settings.ModelerProjectSettings.LowerCaseMicroflowVariables)
				{
					name = StringUtil.LowerCaseFirst(name);
				}
				MicroflowParameter microflowParameter = new MicroflowParameter(this.ObjectCollection, new Zenranix.Modeler.Common.Location(num, 0), name, newParameter.Type);
				this.ObjectCollection.AddMicroflowObject(microflowParameter);
				num += 120;
			}
			this.ReturnType = (newReturnType.IsKnown ? newReturnType : DataType.Void);
			// Indexes the first end event, so at least one must exist, as Init creates. The test
			// uses the argument's kind, not the possibly replaced ReturnType.
			if (newReturnType.Kind == DataTypeKind.Boolean)
			{
				this.GetAll<EndEvent>()[0].ReturnValue = MicroflowExpression.FromString("true");
			}
		}

		/// <summary>
		/// Appends directly to the flow list, with no UndoManager step and without setting the
		/// flow's container, unlike AddFlow.
		/// </summary>
		public void UnsafeAddFlow(Flow flow)
		{
			this.flows.Add(flow);
		}

		private string GetMicroflowReturnTypeRuntime()
		{
			return this.MicroflowReturnTypeStorage.ToDataType().ToStorage();
		}

		public static System.Collections.Generic.IEnumerable<DataTypeKind> GetAllowedParameterTypes()
		{
			return MicroflowBase.ALLOWED_PARAMETER_TYPES;
		}

		/// <summary>
		/// Puts the selected objects and the flows fully inside the selection into a temporary
		/// Microflow named "MicroflowCrop" that shares this container and return type. It then
		/// returns a Replicator copy of that temporary microflow.
		/// </summary>
		public Microflow Crop(System.Collections.Generic.IList<IMicroflowObject> selection)
		{
			System.Collections.Generic.IEnumerable<Flow> flowsInSelection = this.GetFlowsInSelection(selection);
			Microflow microflow = new Microflow(this.Container, "MicroflowCrop")
			{
				ReturnType = this.ReturnType
			};
			foreach (IMicroflowObject microflowObject in selection)
			{
				// UnsafeAdd is used here in place of the undoable add path.
				microflow.ObjectCollectionStorage.UnsafeAdd(microflowObject);
			}
			microflow.flows.AddRange(flowsInSelection);
			return Replicator.MakeCopy<Microflow>(microflow, microflow.Container, typeof(FolderBase));
		}

		/// <summary>
		/// Expands each selected loop with all its contained objects, then keeps only flows whose
		/// origin and destination are both in that expanded set. A flow leaving the selection is
		/// therefore excluded.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Flow> GetFlowsInSelection(System.Collections.Generic.IList<IMicroflowObject> selection)
		{
			System.Collections.Generic.List<IMicroflowObject> microflowObjects = new System.Collections.Generic.List<IMicroflowObject>();
			foreach (IMicroflowObject microflowObject in selection)
			{
				microflowObjects.Add(microflowObject);
				LoopedActivity loopedActivity = microflowObject as LoopedActivity;
				if (loopedActivity == null)
				{
					continue;
				}
				// Loop contents count as selected, so flows inside a selected loop are kept.
				microflowObjects.AddRange(loopedActivity.MicroflowObjectCollectionStorage.GetAllMicroflowObjects(true));
			}
			System.Collections.Generic.List<Flow> flows = new System.Collections.Generic.List<Flow>();
			foreach (Flow flow in this.Flows)
			{
				if (!microflowObjects.Contains(flow.Origin) || !microflowObjects.Contains(flow.Destination))
				{
					continue;
				}
				flows.Add(flow);
			}
			return flows;
		}

		/// <summary>
		/// Recomputes scope variables for this document with a ScopeAlgorithm.
		/// </summary>
		public void Postprocess()
		{
			(new ScopeAlgorithm(this)).CalculateScopeVariables();
		}

		/// <summary>
		/// Validation order matters: base checks, return type, then start event count, then
		/// variables. If the variable check fails, the method returns early and skips reachability,
		/// per-object checks, flow checks and the empty-document warning.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (!this.GetAllowedReturnTypes().Contains<DataTypeKind>(this.ReturnType.Kind))
			{
				problems.AddError(ProblemDescriptions.CE0103__RETURN_TYPE_SHOULD_BE_ONE_OF_FOLLOWING_TYPES(StringUtil.CommasAnd(this.GetAllowedReturnTypes().Select<DataTypeKind, string>(new Func<DataTypeKind, string>(EnumUtil.GetCaption<DataTypeKind>)), " or "))).At(this);
			}
			this.CheckSingleStartEvent(problems);
			if (!this.CheckVariables(problems))
			{
				return;
			}
			// Only top-level objects are checked here for reachability and for having a way out.
			foreach (IMicroflowObject @object in this.ObjectCollectionStorage.Objects)
			{
				// Start events, parameters and annotations may lack incoming sequence flows; any
				// other object without one is reported as unreachable.
				if (!(@object is StartEvent) && !(@object is MicroflowParameter) && !(@object is Annotation) && @object.GetIncomingSequenceFlows().Count == 0)
				{
					problems.AddError(ProblemDescriptions.CE0104__UNREACHABLE(Description.Type(@object, false))).At(@object);
				}
				// End events, error events, annotations and parameters may lack outgoing flows;
				// any other object without one gets an error.
				if (!(@object is EndEvent) && !(@object is ErrorEvent) && !(@object is Annotation) && !(@object is MicroflowParameter) && @object.GetOutgoingSequenceFlows(true).Count == 0)
				{
					problems.AddError(ProblemDescriptions.CE0105__CANNOT_BE_LAST_OBJECT_OF_FLOW_IT_SHOULD_END_WITH_END_EVENT(Description.Type(@object, false))).At(@object);
				}
				@object.Check(problems);
			}
			foreach (Flow flow in this.Flows)
			{
				flow.Check(problems);
			}
			this.CheckMicroflowIsEmpty(problems);
		}

		/// <summary>
		/// Role checks run only when the project's security level is at least
		/// CheckFormsAndMicroflows. An error is raised when the identifier needs module roles but
		/// none are allowed. A warning is raised for a Microflow that has allowed roles no one
		/// needs and is not marked as used. Allowed roles are validated regardless of level.
		/// </summary>
		protected void CheckSecuritySettings(IProblems problems, ISecuredDocument securedDocument, IList<ModuleRoleIdentifier> allowedRoleIds, IIdentifier identifier)
		{
			if (this.GetProject().Security.SecurityLevel >= Zenranix.Modeler.Projects.Security.SecurityLevel.CheckFormsAndMicroflows)
			{
				bool flag = problems.Usages.IdsThatNeedModuleRoles.Contains(identifier);
				bool flag1 = allowedRoleIds.Any<ModuleRoleIdentifier>();
				if (flag && !flag1)
				{
					problems.AddError(ProblemDescriptions.CE0106__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED(Description.Type(this, false).ToLower())).At(this);
				}
				if (this is Microflow && !flag && flag1 && !this.MarkAsUsed)
				{
					problems.AddWarning(ProblemDescriptions.CW0114__ACCESSIBLE_THROUGH_SERVER_NOT_NECESSARY(Description.Type(this, false), identifier.ToString())).At(this);
				}
			}
			SecuredElementUtil.CheckAllowedRolesValid(securedDocument, problems);
		}

		/// <summary>
		/// Exactly one start event is required, counting nested objects. With none, the error is
		/// placed on the document; with several, on each start event.
		/// </summary>
		private void CheckSingleStartEvent(IProblems problems)
		{
			System.Collections.Generic.IList<StartEvent> list = this.GetAll<StartEvent>();
			if (list.Count != 1)
			{
				IProblem problem = problems.AddError(ProblemDescriptions.CE0107__SHOULD_CONTAIN_SINGLE_START_EVENT(StringUtil.LowerCaseFirst(Description.Type(this, false))));
				if (list.Count == 0)
				{
					problem.At(this);
					return;
				}
				problem.AtMany<StartEvent>(list);
			}
		}

		/// <summary>
		/// Warns when the top level holds exactly two objects and one flow, and that flow goes from
		/// the start event to an end event with no return value. Both orders are tried because the
		/// collection's order is not assumed.
		/// </summary>
		private void CheckMicroflowIsEmpty(IProblems problems)
		{
			System.Collections.Generic.List<IMicroflowObject> microflowObjects = this.ObjectCollectionStorage.Objects.ToList<IMicroflowObject>();
			if (microflowObjects.Count == 2 && this.Flows.Count == 1 && (MicroflowBase.MicroflowDoesNothing(microflowObjects.ElementAt<IMicroflowObject>(0), microflowObjects.ElementAt<IMicroflowObject>(1), this.Flows[0]) || MicroflowBase.MicroflowDoesNothing(microflowObjects.ElementAt<IMicroflowObject>(1), microflowObjects.ElementAt<IMicroflowObject>(0), this.Flows[0])))
			{
				problems.AddWarning(ProblemDescriptions.CW0010__MICROFLOW_DOES_NOT_DO_ANYTHING(Description.Type(this, false))).At(this);
			}
		}

		/// <summary>
		/// True only when start is a StartEvent, end is an EndEvent without a return value, and the
		/// flow runs from start to end.
		/// </summary>
		private static bool MicroflowDoesNothing(IMicroflowObject start, IMicroflowObject end, Flow flow)
		{
			if (!(start is StartEvent))
			{
				return false;
			}
			EndEvent endEvent = end as EndEvent;
			if (endEvent == null || endEvent.ReturnValue != null || flow.Origin != start)
			{
				return false;
			}
			return flow.Destination == end;
		}

		/// <summary>
		/// Duplicate and reserved names are checked first; if they fail, scope checks are skipped.
		/// Otherwise the result reflects only scope errors, though the unused and reserved-name
		/// checks still add problems.
		/// </summary>
		private bool CheckVariables(IProblems problems)
		{
			System.Collections.Generic.Dictionary<string, IMicroflowObject> strs = new System.Collections.Generic.Dictionary<string, IMicroflowObject>();
			bool flag = this.CheckForDuplicateVariables(problems, strs);
			if (!flag)
			{
				return false;
			}
			System.Collections.Generic.HashSet<string> strs1 = this.CheckWhetherUsedVariablesExistAndAreInScope(problems, strs, ref flag);
			this.CheckForUnusedVariables(problems, strs, strs1);
			MicroflowBase.CheckForDisallowedVariables(problems, strs);
			return flag;
		}

		/// <summary>
		/// Skips variables produced by actions with side effects, where an unknown value counts as
		/// having one, and variables that are used somewhere. Each remaining variable gets a
		/// warning. It also gets a quick fix: stop using the return value for a microflow call, or
		/// delete the parameter.
		/// </summary>
		private void CheckForUnusedVariables(IProblems problems, System.Collections.Generic.Dictionary<string, IMicroflowObject> definedVariables, System.Collections.Generic.HashSet<string> usedVariables)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, IMicroflowObject> variable in definedVariables)
			{
				ActionActivity value = variable.Value as ActionActivity;
				if (value != null && value.Action.HasSideEffect.GetValueOrDefault(true))
				{
					continue;
				}
				if (usedVariables.Contains(variable.Key))
				{
					continue;
				}
				// Null when the defining object is not an action activity, or its action is not a
				// microflow call.
				MicroflowCallAction microflowCallAction = Zenranix.Modeler.Utility.ObjectUtil.Apply<ActionActivity, MicroflowAction>(value, (ActionActivity aa) => aa.Action, null) as MicroflowCallAction;
				IProblem problem = problems.AddWarning(ProblemDescriptions.CW0094__VARIABLE_NEVER_USED(variable.Key)).At(variable.Value);
				if (microflowCallAction != null)
				{
					problem.AddTasks((TaskRegistry registry) => registry.RegisterAction(string.Concat("Ignore ", Description.Type(this, true), " return value"), Result.Success<Action>(() => UndoManager.PropDo(microflowCallAction, "use return value", () => microflowCallAction.UseReturnVariable = false)), "", null, Keys.None, false));
				}
				IMicroflowObject value1 = variable.Value;
				MicroflowParameter microflowParameter = value1 as MicroflowParameter;
				if (microflowParameter == null)
				{
					continue;
				}
				problem.AddTasks((TaskRegistry registry) => registry.RegisterAction(string.Concat("Remove ", Description.Type(this, true), " parameter"), Result.Success<Action>(() => microflowParameter.Delete(false)), "", null, Keys.None, false));
			}
		}

		/// <summary>
		/// Flags the name "currentObject" as reserved. Because dictionary keys are unique, at most
		/// one error comes from here.
		/// </summary>
		private static void CheckForDisallowedVariables(IProblems problems, System.Collections.Generic.Dictionary<string, IMicroflowObject> definedVariables)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, IMicroflowObject> keyValuePair in 
				from pair in definedVariables
				where pair.Key == "currentObject"
				select pair)
			{
				keyValuePair.Deconstruct<string, IMicroflowObject>(out string key, out IMicroflowObject value);
				string str = key;
				problems.AddError(ProblemDescriptions.CE0110__VARIABLE_NAME_RESERVED(str)).At(value);
			}
		}

		/// <summary>
		/// For each name used by any object, nested ones included, it checks scope at that object.
		/// A name defined elsewhere gets an out-of-scope error; otherwise an undefined-variable
		/// error. All used names are returned, so names in error are not also reported as unused.
		/// </summary>
		private System.Collections.Generic.HashSet<string> CheckWhetherUsedVariablesExistAndAreInScope(IProblems problems, System.Collections.Generic.Dictionary<string, IMicroflowObject> definedVariables, ref bool success)
		{
			System.Collections.Generic.HashSet<string> strs = new System.Collections.Generic.HashSet<string>();
			foreach (IMicroflowObject allMicroflowObject in this.GetAllMicroflowObjects(true))
			{
				IUseVariableBase item = allMicroflowObject as IUseVariableBase;
				if (item == null)
				{
					continue;
				}
				System.Collections.Generic.List<string> list = UseVariablesUtil.GetUsedVariables(item).ToList<string>();
				strs.AddRange<string>(list);
				foreach (string str in list)
				{
					if (allMicroflowObject.FindScopeVariable(str) != null)
					{
						continue;
					}
					if (definedVariables.ContainsKey(str))
					{
						problems.AddError(ProblemDescriptions.CE0108__VARIABLE_DEFINED_BUT_NOT_IN_SCOPE_AT_THIS_LOCATION(str)).At(allMicroflowObject);
					}
					else
					{
						problems.AddError(ProblemDescriptions.CE0109__UNDEFINED_VARIABLE(str)).At(allMicroflowObject);
					}
					success = false;
				}
			}
			return strs;
		}

		/// <summary>
		/// Fills definedVariables with the first object defining each name; later definitions of
		/// the same name get duplicate errors. Names matching a predefined variable get reserved
		/// errors and are not added. Matching here is case-sensitive.
		/// </summary>
		private bool CheckForDuplicateVariables(IProblems problems, System.Collections.Generic.Dictionary<string, IMicroflowObject> definedVariables)
		{
			bool flag = true;
			System.Collections.Generic.HashSet<string> strs = (
				from v in this.PredefinedVariables
				select v.Name).ToSet<string>();
			foreach (IMicroflowObject allMicroflowObject in this.GetAllMicroflowObjects(true))
			{
				VariableDefinition variableDefinition = VariableSourceUtil.GetVariableDefinition(allMicroflowObject);
				if (variableDefinition == null)
				{
					continue;
				}
				if (strs.Contains(variableDefinition.Name))
				{
					problems.AddError(ProblemDescriptions.CE0110__VARIABLE_NAME_RESERVED(variableDefinition.Name)).At(allMicroflowObject);
					flag = false;
				}
				else if (!definedVariables.ContainsKey(variableDefinition.Name))
				{
					definedVariables.Add(variableDefinition.Name, allMicroflowObject);
				}
				else
				{
					problems.AddError(ProblemDescriptions.CE0111__DUPLICATE_VARIABLE_NAME(variableDefinition.Name)).At(allMicroflowObject);
					flag = false;
				}
			}
			return flag;
		}

		public MicroflowBase GetMicroflow()
		{
			return this;
		}

		/// <summary>
		/// Snaps the click point to the grid first, so every added object lands on grid. It then
		/// registers an "Add" menu whose categories are ordered by weight: events 0, activity 0.5,
		/// splits 1, loop 2, misc 3.
		/// </summary>
		public void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, System.Drawing.Point location)
		{
			location = Util.SnapToGrid(location);
			registry.RegisterCategory("add", 0f);
			var taskRegistry = registry.RegisterMenu("add", "Add", null);
			taskRegistry.RegisterCategory("event", 0f);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "event", typeof(StartEvent), "Start event", MicroflowBase.startIcon);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "event", typeof(EndEvent), "End event", MicroflowBase.endIcon);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "event", typeof(ErrorEvent), "Error event", MicroflowBase.errorIcon);
			taskRegistry.RegisterCategory("activity", 0.5f);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "activity", typeof(ActionActivity), "Activity", MicroflowBase.activityIcon);
			taskRegistry.RegisterCategory("split", 1f);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "split", typeof(ExclusiveSplit), "Decision", MicroflowBase.gatewayIcon);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "split", typeof(ExclusiveMerge), "Merge", MicroflowBase.gatewayMergeIcon);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "split", typeof(InheritanceSplit), "Object type decision", MicroflowBase.gatewayInheritanceIcon);
			taskRegistry.RegisterCategory("loop", 2f);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "loop", typeof(LoopedActivity), "Loop", MicroflowBase.loopIcon);
			taskRegistry.RegisterCategory("misc", 3f);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "misc", typeof(Annotation), "Annotation", MicroflowBase.annotationIcon);
			MicroflowUtil.RegisterAction(this, taskRegistry, location, "misc", typeof(MicroflowParameter), "Parameter", MicroflowBase.inputObjectIcon);
		}

		/// <summary>
		/// Drag-and-drop is delegated to the top-level object collection.
		/// </summary>
		public Result Accepts(object obj)
		{
			return this.ObjectCollectionStorage.Accepts(obj);
		}

		public void Drop(object obj, System.Drawing.Point location)
		{
			this.ObjectCollectionStorage.Drop(obj, location);
		}

		/// <summary>
		/// Top-level parameters only, excluding those with an empty name or an unknown type; nested
		/// objects are not searched.
		/// </summary>
		public System.Collections.Generic.IList<IMicroflowParameter> GetParameters()
		{
			return (
				from p in this.ObjectCollection.Objects.OfType<IMicroflowParameter>()
				where p.Name != "" && p.Type.IsKnown
				select p).ToList<IMicroflowParameter>();
		}

		System.Collections.Generic.IEnumerable<Zenranix.Modeler.CallableDocument.ICallableDocumentParameter> Zenranix.Modeler.CallableDocument.ICallableDocument.GetParameters()
		{
			return GetParameters();
		}

		public ICopyable GetCopy()
		{
			// The copy is made by Replicator into this document's container.
			return Replicator.MakeCopy<MicroflowBase>(this, this.Container, typeof(FolderBase));
		}

		public void Delete()
		{
		}

		/// <summary>
		/// Empties flows, then objects, as one undo step labelled with the document type.
		/// </summary>
		public void Clear()
		{
			UndoManager.Do(this, string.Concat("clear ", Description.Type(this, true)), () => {
				this.flows.Clear();
				this.ObjectCollectionStorage.Clear();
			});
		}

		/// <summary>
		/// Check compares ReturnType's kind against this set and lists it in the error text.
		/// </summary>
		public abstract DataTypeKind[] GetAllowedReturnTypes();

		public bool CanBeDeleted()
		{
			return false;
		}

		/// <summary>
		/// Called from the constructor to seed the stored return type.
		/// </summary>
		protected abstract DataType GetDefaultReturnType();

		public abstract bool MicroflowObjectIsAllowed(System.Type microflowObjectType);

		protected internal abstract void EditProperties();
	}
}
