/*
 * Binds a value expression to one query parameter of a called REST operation, which it references
 * by identifier rather than by object. The parameter is resolved on demand, and its usage decides
 * IsRequired. A mapping is outdated when the parameter no longer resolves or when a required
 * parameter is not included; Refresh repairs only the second case. Check requires a value,
 * Postprocess types that value as a string through the container's expression context, and the
 * stored null-value option is derived from Included.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[ModelClass("Microflows", "QueryParameterMapping", SdkName = "Microflows$QueryParameterMapping", IndependentProperties = true)]
public sealed class QueryParameterMapping : DocumentObject<RestOperationCallAction>, IRestParameterMapping, ICheckable, IPostprocess, IHasUsages {
    public const IncludedOption DEFAULT_INCLUDED = IncludedOption.Yes;

    private readonly UndoAware<QueryParameterIdentifier> _queryParameterId;
    private readonly UndoAware<MicroflowExpression> _value;
    private readonly UndoAware<IncludedOption> _included;

    [ModelProperty("QueryParameter", RetentionType.Memory, SdkName = "queryParameter")]
    public QueryParameterIdentifier QueryParameterId {
        get { return this._queryParameterId.Value; }
        set {
            if (value == null) throw new ArgumentNullException("value");
            _queryParameterId.Value = value;
        }
    }

    [ModelProperty("Value", RetentionType.Memory, SdkName = "value", Optional = true)]
    public MicroflowExpression Value {
        get { return this._value.Value; }
        set { _value.Value = value; }
    }

    [ModelProperty("Included", RetentionType.Disk, SdkName = "included")]
    public IncludedOption Included {
        get { return this._included.Value; }
        set { _included.Value = value; }
    }

    /// <summary>
    /// Computed from Included on every read: Yes gives SendAsNil, and anything else gives
    /// LeaveOutElement.
    /// </summary>
    [ModelProperty("NullValueOption", RetentionType.Morphed, SdkName = "nullValueOption")]
    private NullValueOption NullValueOption => GetNullValueOption();
    Identifier IRestParameterMapping.ParameterId => QueryParameterId;

    /// <summary>
    /// Resolves against this mapping on every read, so it has no value once the identifier no
    /// longer matches a parameter.
    /// </summary>
    private Option<QueryParameter> QueryParameter {
        get { return QueryParameterId?.Resolve(this); }
    }

    public DataType ParameterType => DataType.String;

    public string ParameterName => QueryParameterId.Name;

    /// <summary>
    /// The trimmed text of the expression, or an empty string when no value is set.
    /// </summary>
    public string ParameterValue => Value?.ToString().Trim() ?? string.Empty;

    /// <summary>
    /// False when the parameter cannot be resolved, because Exists on an empty Option finds
    /// nothing.
    /// </summary>
    public bool IsRequired => QueryParameter.Exists(p => p.ParameterUsage is RequiredQueryParameterUsage);

    public string IsRequiredString => IsRequired ? Localizations.I18n("Required") : Localizations.I18n("Optional");

    public IMicroflowExpressionContext ExpressionContext =>
        Container.CreateExpressionContext(ParameterType);

    /// <summary>
    /// Example: a required parameter with Included set to No is outdated, while an optional
    /// parameter with No is not.
    /// </summary>
    public bool IsOutdated => !QueryParameter.HasValue || !IsIncludedValid;

    private bool IsIncludedValid => !IsRequired || Included == IncludedOption.Yes;

    public QueryParameterMapping(RestOperationCallAction container, [NotNull] QueryParameterIdentifier queryParameterId, MicroflowExpression value, IncludedOption included)
        : base(container) {
        if (queryParameterId == null) {
            throw new ArgumentNullException("queryParameterId");
        }
        _queryParameterId = new UndoAware<QueryParameterIdentifier>(this, queryParameterId);
        _value = new UndoAware<MicroflowExpression>(this, value);
        _included = new UndoAware<IncludedOption>(this, included);
    }

    /// <summary>
    /// Starts with no value and with Included set to Yes.
    /// </summary>
    [UsedImplicitly]
    private QueryParameterMapping(RestOperationCallAction container)
        : this(container, QueryParameterIdentifier.FromString("Dummy.Service.Operation.QueryParameter"), null, DEFAULT_INCLUDED) { }

    /// <summary>
    /// A missing value is an error even for an optional parameter, because this check does not
    /// consult IsRequired.
    /// </summary>
    public void Check(IProblems problems) {
        if (Value != null) {
            Value.Check(this, problems, "Value of Query Parameter '" + ParameterName + "'");
        } else {
            problems.AddError(ProblemDescriptions.CE7075__QUERY_PARAMETER_VALUE_REQUIRED(ParameterName))
                .At(this);
        }
    }

    public void Postprocess() {
        Value?.PostProcess(ExpressionContext);
    }

    public void CollectVariableUsages(List<Pointer<string>> result) {
        if (Value != null) {
            result.AddRange(MicroflowExpression.GetVariables(this, _value));
        }
    }

    /// <summary>
    /// Only raises Included to Yes for a required parameter. It leaves IsOutdated true when the
    /// parameter no longer resolves.
    /// </summary>
    public void Refresh() {
        if (!IsIncludedValid) {
            Included = IncludedOption.Yes;
        }
    }

    private NullValueOption GetNullValueOption() {
        return Included == IncludedOption.Yes ? NullValueOption.SendAsNil : NullValueOption.LeaveOutElement;
    }

    public void CollectUsages(AddUsageCallback addUsage) {
        // The parameter reference is reported even when Value is null.
        addUsage(this, QueryParameterId, "Query parameter");
        Value?.CollectUsages(addUsage, this, "Value");
    }

    public override string GetHelpPageName() => "consumed-rest-service/#add-entity-to-microflow";
}
