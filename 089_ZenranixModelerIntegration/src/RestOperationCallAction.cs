/*
 * Models a flow action that sends a request through one operation of a consumed REST service and
 * keeps its own settings in line with that operation. The operation is found by resolving
 * OperationId on each access, and the body rule, the output data type and the parameter lists are
 * all read from it. SetSelectedOperationId and RefreshParameters rebuild the base URL, operation
 * and query parameter mappings from the operation. Check compares those mappings against it,
 * reports errors and offers tasks that refresh the parameters or drop the body variable. Every
 * stored child sits in an undo-aware field and gets its Container set to this action.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.Utils;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration
{
	[UINameAttribute("Send REST request")]
	[AllowedFlowsAttribute(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	[ModelClassAttribute("Microflows", "RestOperationCallAction", SdkName = "Microflows$RestOperationCallAction", IndependentProperties = true)]
	public sealed class RestOperationCallAction : MicroflowAction, IHasOutputVariable, IUseVariables, IHasUsages
	{
		// Mergeable(false) no attribute
		private readonly UndoAware<RestOperationIdentifier> _operationId;
		// Mergeable(false) no attribute
		private readonly UndoAware<RestParameterMapping> _baseUrlParameterMapping;
		// Mergeable(false) no attribute
		private readonly UndoAware<BodyVariable> _bodyVariable;
		private readonly UndoAwareList<RestOperationParameterMapping> parameterMappings;
		private readonly UndoAwareList<QueryParameterMapping> queryParameterMappings;
		// Mergeable(false) no attribute
		private readonly UndoAware<OutputVariable> _outputVariable;
		// <custom>

		private IEnumerable<IRestParameter> AllParameters
		{
			// Yields nothing when no operation resolves; otherwise yields every parameter of the
			// operation, which AreParameterMappingsOutdated compares against the mappings.
			get { return OptionUtil.AsEnumerable<RestOperation>(this.Operation).SelectMany(o => o.AllParameters); }
		}

		private IEnumerable<OperationParameter> OperationParameters
		{
			get { return OptionUtil.AsEnumerable<RestOperation>(this.Operation).SelectMany(o => o.Parameters); }
		}

		private IEnumerable<QueryParameter> QueryParameters
		{
			get { return OptionUtil.AsEnumerable<RestOperation>(this.Operation).SelectMany((RestOperation operation) => operation.QueryParameters); }
		}

		/// <summary>
		/// The order is the base URL mapping (only when one is set), then the operation parameter
		/// mappings, then the query parameter mappings. ParameterMappingsIncludingBaseUrl below
		/// gives the same sequence without the query ones.
		/// </summary>
		public IEnumerable<IRestParameterMapping> AllParameterMappings
		{
			get
			{
				if (this.BaseUrlParameterMapping != null)
				{
					yield return this.BaseUrlParameterMapping;
				}
				foreach (var parameterMapping in this.ParameterMappings)
				{
					yield return parameterMapping;
				}

				foreach (var parameterMapping in this.QueryParameterMappings)
				{
					yield return parameterMapping;
				}
			}
		}

		public IEnumerable<IRestParameterMapping> ParameterMappingsIncludingBaseUrl
		{
			get
			{
				if (this.BaseUrlParameterMapping != null)
				{
					yield return this.BaseUrlParameterMapping;
				}

				foreach (var parameterMapping in this.ParameterMappings)
				{
					yield return parameterMapping;
				}
			}
		}

		public string OperationName
		{
			// Empty when no operation resolves; the error messages in Check are built with this
			// name.
			get { return this.Operation.Select(o => o.Name).ValueOrElse(() => ""); }
		}

		public override string GetCaption()
		{
			return this.Operation.Select(o => o.GetCaption()).ValueOrElse(() => base.GetCaption());
		}

		public Option<RestOperation> Operation
		{
			// Null when OperationId is null; otherwise the identifier is resolved against this
			// action on every access, and nothing is cached.
			get { return this.OperationId?.Resolve(this); }
		}

		public Option<ImplicitMappingBody> OperationBody
		{
			get { return Operation.Select(operation => operation.ImplicitMappingBody).ValueOrDefault(); }
		}

		private bool IsBodyVariableRequired
		{
			// True only when an operation resolves, it has an implicit mapping body, and that body
			// is mapped.
			get { return OperationBody.Exists(body => body.IsMapped); }
		}

		public Option<ConsumedRestService> ConsumedRestService
		{
			get { return Operation.Select(operation => operation.Container); }
		}

		public bool AreParameterMappingsOutdated
		{
			get
			{
				// The mappings are outdated when any single mapping flags itself, or when the
				// parameter identifiers and the mapping identifiers differ as lists sorted by
				// name. Sorting makes the order irrelevant, but a missing, extra or duplicated
				// entry still counts. Example: parameters a and b with mappings for b and a match,
				// while a mapping for a alone does not.
				var current = AllParameterMappings.Any(m => m.IsOutdated);
				var parameters = AllParameters.Select(p => p.Identifier).OrderBy(p => p.Name);
				var mappings = AllParameterMappings.Select(m => m.ParameterId).OrderBy(p => p.Name);
				var present = !parameters.SequenceEqual(mappings);
				return current || present;
			}
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			if (OperationId == null)
			{
				problems.AddError(ProblemDescriptions.CE7053__NO_REST_OPERATION_SPECIFIED).At(this);
			}

			if (AreParameterMappingsOutdated)
			{
				problems.AddError(ProblemDescriptions.CE7054__REST_REQUEST_CALL_PARAMETERS(OperationName))
					.At(this)
					.AddTasks(RefreshParametersTask);
			}

			// OutputVariableDataType gives Unknown when no operation resolves or when the
			// operation's response handling reports that type.
			if (StoreInVariable && OutputVariableDataType == DataType.Unknown)
			{
				problems.AddError(ProblemDescriptions.CE7059__NO_RESPONSE_ENTITY_FOUND_FOR_REQUEST(OperationName)).At(this);
			}

			// Validate the body variable
			var isBodyVariableFilled = !string.IsNullOrEmpty(BodyVariableName);
			// At most one of these three flags can be true, so only one of the body errors below
			// can apply; the early returns end Check after that error.
			var bodyVariableRequiredAndFilledIn = IsBodyVariableRequired && isBodyVariableFilled;
			var bodyVariableRequiredButNotFilledIn = IsBodyVariableRequired && !isBodyVariableFilled;
			var bodyVariableNotSupportedAndFilledIn = !IsBodyVariableRequired && isBodyVariableFilled;
			// False when there is no body variable, when it names no variable that resolves, or
			// when that variable's type cannot be used as the body's root type.
			var isVariableAllowedAttentBodyVariable = BodyVariable?.Variable.Exists(v => this.IsVariableAllowedAsBody(v)) ?? false;

			// CE7060/CE7067/CE7068
			// CE7060: CE7060__NO_BODY_ENTITY_FOUND_FOR_REQUEST - Body is required but not specified.
			if (bodyVariableRequiredButNotFilledIn)
			{
				problems.AddError(ProblemDescriptions.CE7060__NO_BODY_ENTITY_FOUND_FOR_REQUEST(OperationName))
					.At(this);
				return;
			}

			// CE7067: CE7067__REQUEST_NOT_SUPPORT_BODY_ENTITY - Body is specified but not supported. Proposes to remove the variable.
			if (bodyVariableNotSupportedAndFilledIn)
			{
				problems.AddError(ProblemDescriptions.CE7067__REQUEST_NOT_SUPPORT_BODY_ENTITY(OperationName))
					.At(this)
					.AddTasks(RemoveBodyVariable);
				return;
			}

			// CE7068__INVALID_BODY_ENTITY_TYPE - Body is required and specified but is of unsupported data type.
			if (bodyVariableRequiredAndFilledIn && !isVariableAllowedAttentBodyVariable)
			{
				// This branch needs IsBodyVariableRequired, which implies a resolved operation
				// body, so AllowedBodyVariableType has a value to read here.
				problems.AddError(ProblemDescriptions.CE7068__INVALID_BODY_ENTITY_TYPE(AllowedBodyVariableType.Value.ToString(), BodyVariable?.Variable.Select(v => v.DataType).ValueOrElse(DataType.Unknown).ToString())).At(this);
			}
		}

		private void RemoveBodyVariable(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory)
		{
			// Registers the task offered with CE7067; when it runs, it clears BodyVariable inside
			// an UpdateDocument call on this action's project and document.
			taskRegistry.RegisterAction("Remove body entity", () =>
			{
				var updaterInContext = updaterFactory.Create(GetProject());
				updaterInContext.UpdateDocument(GetDocument(), "remove body entity", () => BodyVariable = null);
			});
		}

		public void SetSelectedOperationId(RestOperationIdentifier operation)
		{
			// The identifier must be set first because the three steps after it all read the
			// operation through it.
			this.OperationId = operation;
			this.UpdateBodyVariable();
			this.RefreshParameters();
			// Creates an output variable with an empty name unless the response type is Void. An
			// Unknown type, as when no operation resolves, still gets one.
			this.OutputVariable = OutputVariableDataType != DataType.Void ? this.NewOutputVariable() : null;
		}

		private OutputVariable NewOutputVariable()
		{
			// Explicitly use empty variable name, will be filled in later
			return new OutputVariable(this) { VariableName = string.Empty };
		}

		public void RefreshParameters()
		{
			// The base URL mapping is replaced outright on every refresh, starting from the
			// service's base URL test value.
			this.BaseUrlParameterMapping = this.CreateRestParameterMapping().ValueOrDefault();

			// Each candidate mapping starts from its parameter's test value. The comparer lets
			// ListUtil.MergeWithNewOrder match a candidate to an existing mapping only by
			// ParameterId.
			var mappings = this.OperationParameters.Select(
				p => new RestOperationParameterMapping(this, p.Identifier, ToExpression(p.TestValue.GetValue())));
			var mappingEquivalenceComparer = new GenericEqualityComparer<RestOperationParameterMapping>(
				(left, right) => left.ParameterId == right.ParameterId);

			ListUtil.MergeWithNewOrder(this.ParameterMappings, mappings.ToList(), mappingEquivalenceComparer);

			// Query parameter candidates start as included (IncludedOption.Yes) with their test
			// value as the expression, and they are matched by QueryParameterId.
			var queryParameterMappings = this.QueryParameters.Select(
				p => new QueryParameterMapping(this, p.Identifier,
					ToExpression(p.TestValue),
					IncludedOption.Yes)).ToList();

			var queryParameterMappingComparer =
				new GenericEqualityComparer<QueryParameterMapping>(
					(left, right) => left.QueryParameterId == right.QueryParameterId);

			ListUtil.MergeWithNewOrder(this.QueryParameterMappings, queryParameterMappings, queryParameterMappingComparer);

			// Refresh runs on every query mapping left after the merge, existing ones included.
			EnumerableUtil.ForEach(this.QueryParameterMappings, m => m.Refresh());
		}

		private Option<RestParameterMapping> CreateRestParameterMapping()
		{
			return this.ConsumedRestService.Select(service =>
			{
				var baseUrlParameter = service.BaseUrlParameter;
				return baseUrlParameter != null
					? new RestParameterMapping(this, baseUrlParameter.Identifier,
						ToExpression(baseUrlParameter.TestValue.GetValue()))
					: null;
			});
		}

		/// <summary>
		/// A null or empty test value gives an empty expression; any other value becomes a string
		/// literal, so abc turns into the literal string abc instead of being parsed as expression
		/// text.
		/// </summary>
		private static MicroflowExpression ToExpression(string exampleValue)
		{
			return string.IsNullOrEmpty(exampleValue)
				? MicroflowExpression.FromString("")
				: MicroflowExpression.FromLiteralString(exampleValue);
		}

		private void RefreshParametersTask(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory)
		{
			// Registers the task offered with CE7054; when it runs, it calls RefreshParameters
			// inside an UpdateDocument call on this action's document.
			taskRegistry.RegisterAction("Refresh parameters in action", () =>
			{
				var updaterInContext = updaterFactory.Create(GetProject());
				updaterInContext.UpdateDocument(GetDocument(), "refresh parameters in action", this.RefreshParameters);
			});
		}

		public bool StoreInVariable
		{
			get { return this.OutputVariable != null; }
			// Setting true always replaces any current output variable with a new one that has an
			// empty name; setting false removes it.
			set { this.OutputVariable = value ? this.NewOutputVariable() : null; }
		}

		/// <summary>
		/// Maps VariableName onto OutputVariableName, so both
		/// always hold the same value.
		/// </summary>
		string IVariableSource.VariableName
		{
			get => OutputVariableName;
			set => OutputVariableName = value;
		}

		DataType IVariableSource.VariableDataType => OutputVariableDataType;

		public string OutputVariableName
		{
			// A missing output variable reads as an empty name.
			get { return this.OutputVariable?.VariableName ?? string.Empty; }
			set { this.OutputVariable.VariableName = value; }
		}

		public string BodyVariableName
		{
			get { return this.BodyVariable?.VariableName ?? string.Empty; }
			set
			{
				// Assigning a name when there is no body variable creates one owned by this
				// action, so any assignment, even an empty one, leaves a BodyVariable in place.
				if (this.BodyVariable == null)
				{
					this.BodyVariable = new BodyVariable(this) { VariableName = value };
				}
				else
				{
					this.BodyVariable.VariableName = value;
				}
			}
		}

		public string DefaultOutputVariableName
		{
			get
			{
				// Non-object, non-list types get the fixed name Variable; object and list types
				// derive the name from the type.
				return !this.OutputVariableDataType.IsObjectOrList
					? "Variable"
					: OutputVariableDataType.ToParameterName();
			}
		}

		public DataType OutputVariableDataType
		{
			get
			{
				return this.Operation
					.Select(operation => operation.ResponseHandling.DataType)
					.ValueOrElse(() => DataType.Unknown);
			}
		}

		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// Collects references to variable names used by every parameter mapping, query
				// mappings included, and by the body variable.
				var variables = new List<Pointer<string>>();

				foreach (var parameter in AllParameterMappings)
				{
					parameter.CollectVariableUsages(variables);
				}

				this.BodyVariable?.CollectVariableUsages(variables);

				return variables;
			}
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			CollectUsages(addUsage);
			// Besides the operation usage, records the consumed REST service through the
			// identifier's parent; with no OperationId both usages get a null target.
			addUsage(this, OperationId?.ParentId, "Consumed REST service", null, null, true, true);
		}

		private Option<DataType> AllowedBodyVariableType
		{
			get
			{
				// The root data type of the operation's body mapping; empty when there is no body.
				return this.OperationBody.Select(body => body.RootMappingElement.DataType);
			}
		}

		private bool IsVariableAllowedAsBody(Variable v)
		{
			// A variable qualifies when its type can be used as that root type in this action's
			// context; when there is no body type, no variable qualifies.
			return this.AllowedBodyVariableType.Exists(t => v.DataType.CanBeUsedAs(this, t));
		}

		public KeyValueList<Variable> GetAllowedBodyVariables()
		{
			// Lists the in-scope variables that qualify as the body, keyed by name so
			// UpdateBodyVariable can look up the current name.
			return KeyValueList.FromList(this.ScopeVariables.Where(IsVariableAllowedAsBody), v => v.Name);
		}

		public void UpdateBodyVariable()
		{
			// Clears the body variable when the operation has no mapped body. Otherwise it blanks
			// the name if that name is not an allowed scope variable, which creates an empty
			// BodyVariable when none existed.
			if (!this.IsBodyVariableRequired)
			{
				this.BodyVariable = null;
			}
			else if (GetAllowedBodyVariables().FindValue(this.BodyVariableName) == null)
			{
				this.BodyVariableName = string.Empty;
			}
		}

		private List<QueryParameterMapping> GetQueryParameterMappingsRuntime()
		{
			// Drops only the mappings explicitly marked No; this list backs the runtime-only
			// QueryParameterMappingsRuntime property.
			return QueryParameterMappings.Where(m => m.Included != IncludedOption.No).ToList();
		}
		// </custom>

		public RestOperationCallAction(ActionActivity container) : base(container)
		{
			// Every property starts empty, with null single values and empty lists, and each
			// wrapper is bound to this action.
			this._operationId = new UndoAware<RestOperationIdentifier>(this, null);
			this._baseUrlParameterMapping = new UndoAware<RestParameterMapping>(this, null);
			this._bodyVariable = new UndoAware<BodyVariable>(this, null);
			this.parameterMappings = new UndoAwareList<RestOperationParameterMapping>(this);
			this.queryParameterMappings = new UndoAwareList<QueryParameterMapping>(this);
			this._outputVariable = new UndoAware<OutputVariable>(this, null);
		}

		[ModelPropertyAttribute("Operation", RetentionType.Storage, SdkName = "operation", Optional = true)]
		public RestOperationIdentifier OperationId
		{
			get { return this._operationId.Value; }
			set { this._operationId.Value = value; }
		}

		[ModelPropertyAttribute("BaseUrlParameterMapping", RetentionType.Storage, SdkName = "baseUrlParameterMapping", Optional = true)]
		public RestParameterMapping BaseUrlParameterMapping
		{
			get { return this._baseUrlParameterMapping.Value; }
			set
			{
				// The value is stored first, then its Container is set so the action owns the
				// assigned mapping; assigning null just clears it.
				this._baseUrlParameterMapping.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelPropertyAttribute("BodyVariable", RetentionType.Storage, SdkName = "bodyVariable", Optional = true)]
		public BodyVariable BodyVariable
		{
			get { return this._bodyVariable.Value; }
			set
			{
				this._bodyVariable.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelPropertyAttribute("ParameterMappings", RetentionType.Storage, SdkName = "parameterMappings", Mergeable = true)]
		public IList<RestOperationParameterMapping> ParameterMappings
		{
			get { return this.parameterMappings; }
		}

		[ModelPropertyAttribute("QueryParameterMappings", RetentionType.Default, SdkName = "queryParameterMappings", Mergeable = true)]
		public IList<QueryParameterMapping> QueryParameterMappings
		{
			get { return this.queryParameterMappings; }
		}

		[ModelPropertyAttribute("QueryParameterMappingsRuntime", RetentionType.Runtime, SdkName = "queryParameterMappingsRuntime")]
		private IList<QueryParameterMapping> QueryParameterMappingsRuntime
		{
			// Computed from QueryParameterMappings on every read; it has no field of its own.
			get { return this.GetQueryParameterMappingsRuntime(); }
		}

		[ModelPropertyAttribute("OutputVariable", RetentionType.Storage, SdkName = "outputVariable", Optional = true)]
		public OutputVariable OutputVariable
		{
			get { return this._outputVariable.Value; }
			set
			{
				this._outputVariable.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, this.OperationId, "Request", null, null, true, false);
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service/#add-entity-to-microflow";
		}
	}
}
