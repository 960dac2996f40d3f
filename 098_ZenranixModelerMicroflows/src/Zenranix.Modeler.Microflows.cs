using System;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows.ArrowRenderer;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using PPoint = Zenranix.Modeler.Common.Location;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
namespace Zenranix.Modeler.Microflows
{
	using System;
	using System.Linq;
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DataTypes;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Microflows.ArrowRenderer;
	using Zenranix.Modeler.Microflows.Expressions;

	/// <summary>
	/// A microflow parameter represents an input parameter of a microflow.
	/// </summary>
	[UINameAttribute("Parameter")]
	[ModelClassAttribute("Microflows", "MicroflowParameter", SdkName = "Microflows$MicroflowParameterObject")]
	public sealed class MicroflowParameter : MicroflowObject, IVariableSource, ICopyable, IDeletable, IMicroflowParameter
	{
		public const string DEFAULT_NAME = "";
		public const string DEFAULT_DOCUMENTATION = "";
		public const bool DEFAULT_HAS_VARIABLE_NAME_BEEN_CHANGED = false;
		/// <summary>
		/// New parameters start out required.
		/// </summary>
		public const bool DEFAULT_IS_REQUIRED = true;
		
		[ModelPropertyAttribute("Name", RetentionType.Cache, SdkName = "name")]
		private string NameStorage
		{
			get
			{
				return this.variableName;
			}
			set
			{
				this.variableName = value;
			}
		}
		
		[ModelPropertyAttribute("VariableType", RetentionType.Full, SdkName = "variableType")]
		private DataTypeStorage VariableTypeStorage
		{
			get
			{
				// The storage must never be null; the setter rejects null and makes this parameter
				// its container.
				return this._variableType.Value;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this._variableType.Value = value;
				value.Container = this;
			}
		}
		
		[ModelPropertyAttribute("Type", RetentionType.Runtime, SdkName = "variableTypeRuntime")]
		private string VariableTypeRuntime
		{
			get
			{
				// This value is derived from the stored type on every read and has no setter.
				return this.GetVariableTypeRuntime();
			}
		}
		
		
		private string variableName;
		private readonly UndoAware<DataTypeStorage> _variableType;
		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<bool> _hasVariableNameBeenChanged;
		private readonly UndoAware<bool> _isRequired;
		private readonly UndoAware<MicroflowExpression> _defaultValue;
		
		/// <summary>
		/// Initializes a new instance of the MicroflowParameter class.
		/// </summary>
		public MicroflowParameter(IMicroflowObjectCollection container, PPoint relativeMiddlePoint, string name, DataType variableType) : this(container, relativeMiddlePoint, name, DataTypeStorageUtil.FromDataType(null, variableType))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the MicroflowParameter class.
		/// </summary>
		private MicroflowParameter(IMicroflowObjectCollection container, PPoint relativeMiddlePoint, string name, [NotNull] DataTypeStorage variableType) : base(container, relativeMiddlePoint)
		{
			if (variableType == null) throw new ArgumentNullException("variableType");
			this.variableName = name;
			this._variableType = new UndoAware<DataTypeStorage>(this, variableType);
			this._documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
			this._hasVariableNameBeenChanged = new UndoAware<bool>(this, DEFAULT_HAS_VARIABLE_NAME_BEEN_CHANGED);
			this._isRequired = new UndoAware<bool>(this, DEFAULT_IS_REQUIRED);
			this._defaultValue = new UndoAware<MicroflowExpression>(this, null);
			// The storage was stored directly rather than through VariableTypeStorage, which skips
			// the setter's Container assignment. This step sets the storage's container to this
			// parameter.
			UndoManager.JustDo<IDocumentObject>(this, () =>
				{
                    var storage = VariableTypeStorage;
                    storage.Container = this;
                    return this;
				});
			
			// Always initialize size
            UndoManager.JustDo(this, () =>
                {
                    // The size is fixed at 30 by 30. IsResizable returns false, so this size
                    // stays.
                    var size = new Dimensions(30, 30);
                    SizeStorage = size;
                    return size;
                });
		}
		
		[UsedImplicitlyAttribute]
		private MicroflowParameter(IMicroflowObjectCollection container) : this(container, PPoint.Empty, DEFAULT_NAME, new UnknownType(null))
		{
		}
		
		/// <summary>
		/// Name of the parameter
		/// </summary>
		public string Name
		{
			get
			{
				return this.variableName;
			}
		}
		
		string IVariableSource.VariableName
		{
			get
			{
				return this.NameStorage;
			}
			set
			{
				this.NameStorage = value;
			}
		}
		
		/// <summary>
		/// Type of the parameter
		/// </summary>
		public DataType Type
		{
			get
			{
				return this.VariableTypeStorage.ToDataType();
			}
			set
			{
				// The current storage is passed in as the base for the conversion. Only a parent
				// of type Microflow is told of the change; nanoflow and rule parents are not
				// notified here.
				this.VariableTypeStorage = DataTypeStorageUtil.FromDataType(this.VariableTypeStorage, value);
				(this.GetMicroflow() as Microflow)?.OnParameterChanged();
			}
		}
		
		ExportLevel IHasExportLevel.ExportLevel
		{
			get
			{
				// Parameters are always Hidden. Setting an export level is always rejected.
				return ExportLevel.Hidden;
			}
			set
			{
				// Setting an export level on a parameter always throws.
				throw new InvalidOperationException();
			}
		}
		
		DataType IVariableSource.VariableDataType
		{
			get
			{
				return this.Type;
			}
		}
		
		/// <summary>
		/// Gets an identifier for the microflow parameter.
		/// </summary>
		public Identifier Identifier
		{
			get
			{
				MicroflowBase microflow = this.GetMicroflow();
				if (microflow is Microflow)
				{
					return new MicroflowParameterIdentifier(((Microflow)microflow).Identifier, this.Name);
				}
				else if (microflow is Nanoflow)
				{
					return new NanoflowParameterIdentifier(((Nanoflow)microflow).Identifier, this.Name);
				}
				else if (microflow is Rule)
				{
					return new RuleParameterIdentifier(((Rule)microflow).Identifier, this.Name);
				}
				else
				{
					// Parameters are only supported in Microflow, Nanoflow and Rule containers.
					// Any other container type throws here.
					throw new ArgumentException($"Unknown microflow type '{microflow.GetType()}'");
				}
			}
		}
		
		/// <summary>
		/// Obtains the runtime type name of the parameter.
		/// </summary>
		/// <returns>the runtime type name</returns>
		private string GetVariableTypeRuntime()
		{
			return this.VariableTypeStorage.ToDataType().ToStorage();
		}
		
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			// Parameters take no sequence or annotation flows. Together with the empty connection
			// point list, any flow touching a parameter is reported by GetFlowProblem.
			return false;
		}
		
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			return false;
		}
		
		/// <summary>
		/// Deletes the microflow parameter.
		/// </summary>
		public override void Delete()
		{
			this.Delete(false);
		}
		
		public override void Check(IProblems problems)
		{
			if (this.IsInsideLoop())
				problems.AddError(ProblemDescriptions.CE0118__PARAMETER_CANNOT_BE_PLACED_IN_LOOP).At(this);
			
			// The parameter's type kind must be one of the allowed parameter types, otherwise an
			// error is reported.
			if (!MicroflowBase.GetAllowedParameterTypes().ToArray().Contains(this.Type.Kind))
				problems.AddError(ProblemDescriptions.CE0119__ENTITY_PROPERTY_REQUIRED__MICROFLOWPARAMETER).At(this);
			
			// A default value is checked only when one is set, using the label "Default value".
			this.DefaultValue?.Check(this, problems, "Default value");
		}
		
		public bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm = true)
		{
			// The old name and the microflow are captured before renaming, so the undo action
			// restores exactly this pair.
			var oldName = this.Name;
			var microflow = this.GetMicroflow();
			return renamer.Rename(
				this.GetProject(),
				mode,
				this,
				Variable.NameConfig,
				oldName,
				newName,
				microflow.GetVariableNames(),
				() =>
				    {
					    // The name field is written directly and is not undo-aware. That is why
					    // the undo action below restores both the field and the variable
					    // references in the microflow.
					    this.variableName = newName;
					    microflow.RenameVariable(oldName, newName);
				    },
				() =>
				    {
					    this.variableName = oldName;
					    microflow.RenameVariable(newName, oldName);
				    },
				null,
				confirm,
				true);
		}
		
		/// <summary>
		/// Changes the name of the MicroflowParameter.
		/// </summary>
		/// <param name="mode">Indicates whether this is a ActualAction or FeedbackAction</param>
		/// <param name="newName">The new name of the Variable</param>
		/// <returns>true if rename succeeded or has partially succeeded, false if rename cancelled</returns>
		public bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
		{
			return this.Rename(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName, confirm);
		}
		
		public void UnsafeRename(string newName)
		{
			// Only the field changes. Variable references in the microflow keep the old name, and
			// this call records no undo step.
			this.variableName = newName;
		}
		
		/// <summary>
		/// Checks whether the microflow parameter can be copied.
		/// </summary>
		/// <returns>True if the microflow parameter can be copied, false otherwise</returns>
		public bool CanBeCopied()
		{
			return true;
		}
		
		/// <summary>
		/// Creates a copy of the microflow parameter.
		/// </summary>
		/// <returns>A copy of the microflow parameter</returns>
		public ICopyable GetCopy()
		{
			// The copy is made against this parameter's current container.
			return Replicator.MakeCopy(this, this.Container, typeof(MicroflowObjectCollection));
		}
		
		public override string ToString()
		{
			return ParameterToString(this.Type, this.Name);
		}
		
		/// <summary>
		/// Postprocesses the MicroflowParameter <see cref="MicroflowParameter"/>
		/// </summary>
		public void Postprocess()
		{
			// The default value is post-processed with no extra variables in scope, and the
			// parameter's own type is passed to the context.
			this.DefaultValue?.PostProcess(this.GetMicroflow().CreateExpressionContext(Array.Empty<Variable>(), this.Type));
		}
		
		private static string ParameterToString(DataType dataType, string name)
		{
			// The text is the name followed by the type in parentheses.
			return $"{name} ({dataType})";
		}
		
		public override IReadOnlyList<IConnectionPoint> GetConnectionPoints()
		{
			return Array.Empty<IConnectionPoint>();
		}
		
		public override Dimensions DefaultBezierVector(int connIndex)
		{
			// Connection index 0 points 50 units along the x axis. Every other index gets an empty
			// vector.
			if (connIndex == 0)
				return new Dimensions(50, 0);
			return Dimensions.Empty;
		}
		
		public override bool IsResizable
		{
			get
			{
				return false;
			}
		}
		
		
		/// <summary>
		/// Documentation of the parameter
		/// </summary>
		[ModelProperty("Documentation", RetentionType.Full, SdkName = "documentation")]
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
		/// Tells for a variable if its name was changed.
		/// </summary>
		[ModelProperty("HasVariableNameBeenChanged", RetentionType.Full, SdkName = "hasVariableNameBeenChanged")]
		public bool HasVariableNameBeenChanged
		{
			get
			{
				return this._hasVariableNameBeenChanged.Value;
			}
			set
			{
				this._hasVariableNameBeenChanged.Value = value;
			}
		}
		
		
		/// <summary>
		/// Default = DEFAULT_IS_REQUIRED
		/// </summary>
		[ModelProperty("IsRequired", RetentionType.Full, SdkName = "isRequired")]
		public bool IsRequired
		{
			get
			{
				return this._isRequired.Value;
			}
			set
			{
				this._isRequired.Value = value;
			}
		}
		
		/// <summary>
		/// The default value of the parameter as an expression.
		/// </summary>
		[ModelProperty("DefaultValue", RetentionType.Cache, SdkName = "defaultValue", Optional = true)]
		public MicroflowExpression DefaultValue
		{
			get
			{
				return this._defaultValue.Value;
			}
			set
			{
				this._defaultValue.Value = value;
			}
		}
		
		/// <summary>
		/// Path of the help page for object.
		/// </summary>
		public override string GetHelpPageName()
		{
			return "parameter";
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			if (this.DefaultValue != null)
			{
				this.DefaultValue.CollectUsages(addUsage, this, "Default value");
			}
		}
	}
}
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Microflows.Flows;
	
	/// <summary>
	/// Start point of a microflow; accepts at most one outgoing sequence flow.
	/// </summary>
	[ModelClassAttribute("Microflows", "StartEvent", SdkName = "Microflows$StartEvent")]
	public sealed class StartEvent : MicroflowObject, ICopyable, IDeletable
	{
		public override bool IsResizable
		{
			get
			{
				return false;
			}
		}
		
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			return false;
		}
		
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			// Annotation flows never leave a start event, even when it has no sequence flow yet.
			if (flow is AnnotationFlow)
				return false;
			System.Collections.Generic.List<SequenceFlow> outgoings = this.GetOutgoingSequenceFlows(false, false);
			// A second outgoing sequence flow is refused. The flow that is already the single
			// outgoing one is still accepted, so re-checking an attached flow does not report it
			// as a problem.
			return outgoings.Count == 0 || (outgoings.Count == 1 && ReferenceEquals(outgoings[0], flow));
		}
		
		public override System.Collections.Generic.IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			var result = new System.Collections.Generic.List<MissingMicroflowObjectFlow>();
			
			// A start event with no outgoing sequence flow reports one missing flow.
			if (GetOutgoingSequenceFlows(true, false).Count == 0)
				result.Add(new MissingMicroflowObjectFlow());
			
			return result;
		}
		
		/// <summary>
		/// Checks whether the microflow element can be copied.
		/// </summary>
		/// <returns>True if the microflow element can be copied, false otherwise</returns>
		public bool CanBeCopied()
		{
			return true;
		}
		
		/// <summary>
		/// Creates a copy of the microflow element.
		/// </summary>
		/// <returns>A copy of the microflow element</returns>
		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, this.Container, typeof(MicroflowObjectCollection));
		}
		
		public override void Check(IProblems problems)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the StartEvent class.
		/// </summary>
		public StartEvent(IMicroflowObjectCollection container, PPoint relativeMiddlePoint) : base(container, relativeMiddlePoint)
		{
			// Always initialize size
            UndoManager.JustDo(this, () =>
                {
                    // The size is fixed at 20 by 20, and the start event is not resizable.
                    var size = new Dimensions(20, 20);
                    SizeStorage = size;
                    return size;
                });
		}

        [UsedImplicitlyAttribute]
        private StartEvent(IMicroflowObjectCollection container) : this(container, PPoint.Empty)
        {
        }
		
		/// <summary>
		/// Path of the help page for object.
		/// </summary>
		public override string GetHelpPageName()
		{
			return "start-event";
		}
	}
}
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	

	/// <summary>
	/// A link that connects microflow objects using annotation arrows.
	/// </summary>
	[SelectableElement]
	[ModelClassAttribute("Microflows", "AnnotationFlow", SdkName = "Microflows$AnnotationFlow")]
	public sealed class AnnotationFlow : Flow
	{
		public override bool ClosedArrowHead
		{
			get
			{
				return false;
			}
		}
		
		public override void Check(IProblems problems)
		{
		}
		
		public override FlowLineType DefaultLineType
		{
			get
			{
				return FlowLineType.Curve;
			}
		}
		
		
		public AnnotationFlow(MicroflowBase container, [NotNull] IMicroflowObject origin, [NotNull] IMicroflowObject destination, int originConnectionIndex, int destinationConnectionIndex) : base(container, origin, destination, originConnectionIndex, destinationConnectionIndex)
		{
			if (origin == null) throw new ArgumentNullException("origin");
			if (destination == null) throw new ArgumentNullException("destination");
		}

        [UsedImplicitlyAttribute]
        private AnnotationFlow(MicroflowBase container) : this(container, DUMMY_ORIGIN, DUMMY_DESTINATION, 0, 0)
        {
        }
		
		/// <summary>
		/// Path of the help page for object.
		/// </summary>
		public override string GetHelpPageName()
		{
			return "annotation";
		}
	}
}
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.Utility;

	[ModelClassAttribute("Microflows", "BezierCurve", SdkName = "Microflows$BezierCurve")]
	public sealed class BezierCurve : Line
	{
		private readonly UndoAware<Dimensions> _originControlVector;
		private readonly UndoAware<Dimensions> _destinationControlVector;
		
		/// <summary>
		/// Gets the middle point of the curve.
		/// </summary>
		public override PPoint GetMiddlePoint()
		{
			return this.GetMiddlePoint(
				this.Container.OriginConnectionPoint,
				this.OriginControlVector,
				this.Container.DestinationConnectionPoint,
				this.DestinationControlVector);
		}
		
		/// <summary>
		/// Gets the middle point of the line defined by the given points and vectors.
		/// </summary>
		private PPoint GetMiddlePoint(
			PPoint originPoint,
			Dimensions originVector,
			PPoint destinationPoint,
			Dimensions destinationVector)
		{
			var line = BezierCurve.GetFlowLine(this.Container, originPoint, destinationPoint, originVector, destinationVector);
			return line.GetMiddlePoint();
		}
		
		/// <summary>
		/// Indicates a position for a line
		/// </summary>
		private static ILine GetFlowLine(Flow flow, PPoint originPoint, PPoint destinationPoint, Dimensions originVector, Dimensions destinationVector)
		{
			if (flow is SequenceFlow)
				return new CubicBezierCurve(originPoint, destinationPoint, originPoint + originVector, destinationPoint + destinationVector, 10f, 45f);
			return new StraightLine(originPoint, destinationPoint);
		}
		
		/// <summary>
		/// Resets line by resetting both ControlVectors (coordinates)
		/// </summary>
		public override void Reset()
		{
			// Each end is reset from its own object's default vector.
			this.ResetOrigin();
			this.ResetDestination();
		}
		
		/// <summary>
		/// Resets origin only
		/// </summary>
		public void ResetOrigin()
		{
			// The default comes from the origin object for this flow's connection index. For a
			// parameter at index 0 it is (50,0).
			this.OriginControlVector = this.Container.Origin.DefaultBezierVector(this.Container.OriginConnectionIndex);
		}
		
		/// <summary>
		/// Resets destination only
		/// </summary>
		public void ResetDestination()
		{
			// The default comes from the destination object for this flow's connection index.
			this.DestinationControlVector = this.Container.Destination.DefaultBezierVector(this.Container.DestinationConnectionIndex);
		}
		
		/// <summary>
		/// Initializes a new instance of the BezierCurve class.
		/// </summary>
		public BezierCurve(Flow container) : base(container)
		{
			this._originControlVector = new UndoAware<Dimensions>(this, Dimensions.Empty, true);
			this._destinationControlVector = new UndoAware<Dimensions>(this, Dimensions.Empty, true);
		}
		
		/// <summary>
		/// Vector from origin position
		/// </summary>
		[ModelProperty("OriginControlVector", RetentionType.Full, SdkName = "originControlVector", Mergeable = true)]
		public Dimensions OriginControlVector
		{
			get
			{
				return this._originControlVector.Value;
			}
			set
			{
				this._originControlVector.Value = value;
			}
		}
		
		
		/// <summary>
		/// Vector from destination position
		/// </summary>
		[ModelProperty("DestinationControlVector", RetentionType.Full, SdkName = "destinationControlVector", Mergeable = true)]
		public Dimensions DestinationControlVector
		{
			get
			{
				return this._destinationControlVector.Value;
			}
			set
			{
				this._destinationControlVector.Value = value;
			}
		}
	}
}
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Undo;

	[ModelClassAttribute("Microflows", "Flow", SdkName = "Microflows$Flow")]
	public abstract class Flow : DocumentObject<MicroflowBase>, IDeletable, IFlow
	{
		public abstract bool ClosedArrowHead { get; }
		
		public abstract void Check(IProblems problems);
		
		public abstract FlowLineType DefaultLineType
		{
			get;
		}
		
		/// <summary>
		/// Every flow built through a container-only constructor points at these two shared objects
		/// until its ends are assigned. They are built with a null container, so they belong to no
		/// microflow.
		/// </summary>
		protected static readonly IMicroflowObject DUMMY_ORIGIN = new StartEvent(null, PPoint.Empty);
		protected static readonly IMicroflowObject DUMMY_DESTINATION = new EndEvent(null, PPoint.Empty);
		
		public const int DEFAULT_ORIGIN_CONNECTION_INDEX = 0;
		public const int DEFAULT_DESTINATION_CONNECTION_INDEX = 0;
		
		private readonly UndoAware<IMicroflowObject> _origin;
		private readonly UndoAware<IMicroflowObject> _destination;
		private readonly UndoAware<int> _originConnectionIndex;
		private readonly UndoAware<int> _destinationConnectionIndex;
		private readonly UndoAware<Line> _line;
		
		/// <summary>
		/// Gets the origin connection point of this flow.
		/// </summary>
		public PPoint OriginConnectionPoint
		{
			// The point is looked up on the origin object by the stored index, so a new index or a
			// new origin object moves this point.
			get { return this.Origin.GetConnectionPoint(this.OriginConnectionIndex).Location; }
		}
		
		/// <summary>
		/// Gets the destination connection point of this flow.
		/// </summary>
		public PPoint DestinationConnectionPoint
		{
			get { return this.Destination.GetConnectionPoint(this.DestinationConnectionIndex).Location; }
		}
		
		/// <summary>
		/// Destroys the Flow element.
		/// </summary>
		public void Delete()
		{
			// The flow is removed through its containing microflow.
			this.Container.RemoveFlow(this);
		}
		
		public bool CanBeDeleted()
		{
			return true;
		}
		
		private Option<ProblemDescription> GetFlowProblem(IMicroflowObject origin, IMicroflowObject destination)
		{
			// Both ends must accept the flow. If either end refuses it, the same CE0709 problem is
			// returned.
			if (origin.AcceptsOutgoingFlow(this) && destination.AcceptsIncomingFlow(this))
				return Option.None;
			
			return ProblemDescriptions.CE0709__FLOW_NOT_ACCEPTED_BY_ORIGIN_OR_DESTINATION;
		}
		
		public virtual Option<ProblemDescription> GetFlowProblem()
		{
			return this.GetFlowProblem(this.Origin, this.Destination);
		}
		
		protected virtual Option<ProblemDescription> GetFlowWarning()
		{
			return Option.None;
		}
		
		public PPoint GetMiddlePoint()
		{
			return this.Line.GetMiddlePoint();
		}
		
		public FlowLineType LineType
		{
			get
			{
				// Any line that is neither a BezierCurve nor an OrthogonalPath is also reported as
				// Curve.
				return (this.Line is BezierCurve ? FlowLineType.Curve : (this.Line is OrthogonalPath ? FlowLineType.Orthogonal : FlowLineType.Curve));
			}
		}
		
		public void SetDestination(IMicroflowObject newDestination, int connectionIndex)
		{
			// The destination, the index and the line reset all happen inside one Do call.
			UndoManager.Do(this, "change destination of flow", () =>
				{
					var update = false;
					
					if (!ReferenceEquals(this.Destination, newDestination))
					{
						update = true;
						this.Destination = newDestination;
					}
					
					if (this.DestinationConnectionIndex != connectionIndex)
					{
						update = true;
						this.DestinationConnectionIndex = connectionIndex;
					}
					
					// Nothing is reset when both the object and the index are unchanged, so
					// re-attaching to the same point keeps a hand-shaped curve.
					if (update)
					{
						// A Bezier line resets only the destination control vector, so the origin
						// end keeps its shape. Any other line kind is fully reset.
						var line = this.Line as BezierCurve;
						if (line != null)
							line.ResetDestination();
						else
							this.Line.Reset();
					}
				});
		}
		
		public virtual void SetOrigin(IMicroflowObject newOrigin, int connectionIndex)
		{
			// The origin, the index and the line reset all happen inside one Do call.
			UndoManager.Do(this, "change origin of flow", () =>
				{
					var update = false;
					
					if (!ReferenceEquals(this.Origin, newOrigin))
					{
						update = true;
						this.Origin = newOrigin;
					}
					
					if (this.OriginConnectionIndex != connectionIndex)
					{
						update = true;
						this.OriginConnectionIndex = connectionIndex;
					}
					
					if (update)
					{
						// A Bezier line resets only the origin control vector, so the destination
						// end keeps its shape. Any other line kind is fully reset.
						var line = this.Line as BezierCurve;
						if (line != null)
							line.ResetOrigin();
						else
							this.Line.Reset();
					}
				});
		}
		
		#region DEPRECATED
		[ModelProperty("LineType", RetentionType.None)]
		public FlowLineType OldLineType { get; set; }
		
		[ModelProperty("OriginBezierVector", RetentionType.None)]
		public Dimensions OldOriginBezierVector { get; set; }
		
		[ModelProperty("DestinationBezierVector", RetentionType.None)]
		public Dimensions OldDestinationBezierVector { get; set; }
		#endregion
		
		
		protected Flow(MicroflowBase container, [NotNull] IMicroflowObject origin, [NotNull] IMicroflowObject destination, int originConnectionIndex, int destinationConnectionIndex) : base(container)
		{
			if (origin == null) throw new ArgumentNullException("origin");
			if (destination == null) throw new ArgumentNullException("destination");
			this._origin = new UndoAware<IMicroflowObject>(this, origin);
			this._destination = new UndoAware<IMicroflowObject>(this, destination);
			this._originConnectionIndex = new UndoAware<int>(this, originConnectionIndex, true);
			this._destinationConnectionIndex = new UndoAware<int>(this, destinationConnectionIndex, true);
			// A new flow starts with both control vectors empty. Until Reset runs, a sequence
			// flow's control points coincide with its end points.
			this._line = new UndoAware<Line>(this, new BezierCurve(this));
		}
		
		#region Model Properties
		
		/// <summary>
		/// This defines the object where the flow is starting from
		/// </summary>
		[ModelProperty("OriginPointer", RetentionType.Cache, SdkName = "origin", StorageType = StorageType.Document)]
		public IMicroflowObject Origin
		{
			get
			{
				return this._origin.Value;
			}
			set
			{
				// Origin must never be null. The constructor enforces the same rule.
				if (value == null) throw new ArgumentNullException("value");
				this._origin.Value = value;
			}
		}
		
		
		/// <summary>
		/// This defines the object where the flow is ending
		/// </summary>
		[ModelProperty("DestinationPointer", RetentionType.Cache, SdkName = "destination", StorageType = StorageType.Document)]
		public IMicroflowObject Destination
		{
			get
			{
				return this._destination.Value;
			}
			set
			{
				// Destination must never be null. The constructor enforces the same rule.
				if (value == null) throw new ArgumentNullException("value");
				this._destination.Value = value;
			}
		}
		
		
		/// <summary>
		/// Index of this flow on the origin's connection points.
		/// </summary>
		[ModelProperty("OriginConnectionIndex", RetentionType.Full, SdkName = "originConnectionIndex", Mergeable = true)]
		public int OriginConnectionIndex
		{
			get
			{
				return this._originConnectionIndex.Value;
			}
			set
			{
				this._originConnectionIndex.Value = value;
			}
		}
		
		
		/// <summary>
		/// Index of this flow on the destination's connection points.
		/// </summary>
		[ModelProperty("DestinationConnectionIndex", RetentionType.Full, SdkName = "destinationConnectionIndex", Mergeable = true)]
		public int DestinationConnectionIndex
		{
			get
			{
				return this._destinationConnectionIndex.Value;
			}
			set
			{
				this._destinationConnectionIndex.Value = value;
			}
		}
		
		
		/// <summary>
		/// Defines the shape of this flow.
		/// </summary>
		[ModelProperty("Line", RetentionType.Full, SdkName = "line")]
		public Line Line
		{
			get
			{
				return this._line.Value;
			}
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				this._line.Value = value;
				// The line's container is set to this flow, so the line and the flow stay linked
				// after the line is replaced.
				value.Container = this;
			}
		}
		#endregion
	}
	
	
	/// <summary>
	/// A Line defining the visual position of a Flow
	/// </summary>
	[ModelClassAttribute("Microflows", "Line", SdkName = "Microflows$Line")]
	public abstract class Line : DocumentObject<Flow>
	{
		/// <summary>
		/// Resets the line in such a way that it has no intermediate points
		/// </summary>
		public abstract void Reset();
		
		/// <summary>
		/// Gets the middle point of the line.
		/// </summary>		
		public abstract Zenranix.Modeler.Common.Location GetMiddlePoint();
		
		protected Line(Flow container) : base(container)
		{
		}
	}
}
