/*
 * A workflow activity that calls a microflow, feeds its parameters from mapping expressions, and
 * branches on its return value through the outcomes inherited from ConditionOutcomeActivity. The
 * microflow is held as an optional identifier and resolved on each access. When it is unset or
 * does not resolve, Microflow is null and ConditionType is Unknown, which makes the base check
 * skip outcome validation. Postprocess prepares each mapping expression with its parameter's type.
 * Check validates outcomes (via base), boundary events, and then the parameter mappings. State is
 * held in undo-aware wrappers owned by this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Expressions;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("Call microflow")]
[ModelClass("Workflows", "CallMicroflowTask", SdkName = "Workflows$CallMicroflowTask")]
public sealed class CallMicroflowTask : ConditionOutcomeActivity, IBoundaryEventContainer, IHasUsages
{
    private readonly UndoAware<MicroflowIdentifier?> _microflowId;
    private readonly UndoAwareList<MicroflowCallParameterMapping> parameterMappings;
    private readonly UndoAwareList<BoundaryEvent> boundaryEvents;

    public CallMicroflowTask(Flow container) : base(container)
    {
        this._microflowId = new UndoAware<MicroflowIdentifier?>(this, null, false);
        this.parameterMappings = new UndoAwareList<MicroflowCallParameterMapping>(this);
        this.boundaryEvents = new UndoAwareList<BoundaryEvent>(this);
    }

    [ModelProperty("Microflow", RetentionType.Snapshot, SdkName = "microflow", IsPublic = true, Optional = true)]
    public MicroflowIdentifier? MicroflowId
    {
        get => this._microflowId.Value;
        set => this._microflowId.Value = value;
    }

    [ModelProperty("ParameterMappings", RetentionType.Snapshot, SdkName = "parameterMappings")]
    public IList<MicroflowCallParameterMapping> ParameterMappings => this.parameterMappings;

    [ModelProperty("BoundaryEvents", RetentionType.Snapshot, SdkName = "boundaryEvents", IsPublic = true)]
    public IList<BoundaryEvent> BoundaryEvents => this.boundaryEvents;

    public override string GetNamePrefix() => "callMicroflow";

    public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes) =>
        WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);

    public IMicroflow? Microflow => this.MicroflowId?.Resolve(this);

    internal override string SourceName => "microflow";

    /// <summary>
    /// The microflow's return type drives outcome generation and checking in the base class;
    /// Unknown when no microflow resolves.
    /// </summary>
    internal override DataType ConditionType => this.Microflow?.ReturnType ?? DataType.Unknown;

    internal override Option<ProblemDescription> GetTypeProblem()
    {
        // Only void, boolean and enumeration results can drive outcomes; for example, a microflow
        // returning a string yields CE6678 naming that type.
        if (this.ConditionType.Kind != DataTypeKind.Void && this.ConditionType.Kind != DataTypeKind.Boolean &&
            this.ConditionType.Kind != DataTypeKind.Enumeration)
        {
            return Option.Some(ProblemDescriptions.CE6678__EXPECTED_A_MICROFLOW_RETURNING_BOOLEAN_ENUMERATION_OR_NOTHING("Call microflow task",
                Description.TypeAndName(this.Microflow), this.ConditionType.ToString()));
        }

        return Option.None;
    }

    public override void Postprocess()
    {
        // Mappings without an expression are skipped here; Check reports them as missing values
        // instead.
        foreach (var mapping in this.ParameterMappings)
        {
            if (mapping.Expression != null)
            {
                // A fresh context is built for each mapping because ExpectedTypes is mutated
                // below; a shared one would collect the types of earlier parameters.
                var context = this.CreateExpressionContext();
                var parameter = mapping.ParameterId.Resolve(this);
                // If the parameter no longer resolves, the expression is still postprocessed, just
                // without an expected type.
                if (parameter != null)
                {
                    context.ExpectedTypes.Add(parameter.Type);
                }

                mapping.Expression.PostProcess(context);
            }
        }
    }

    /// <summary>
    /// Valid only when counts match and every microflow parameter has a mapping with its
    /// identifier. For example, parameters a,b with mappings a,c: the counts are equal, but b has
    /// no mapping, so the result is false. Mappings a,a fail the same way.
    /// </summary>
    internal bool MappingIsValid() =>
        this.Microflow != null && this.Microflow.GetParameters().Count == this.ParameterMappings.Count &&
        this.Microflow.GetParameters().All(p => this.ParameterMappings.Any(m => p.Identifier == m.ParameterId));

    /// <summary>
    /// Order of reports: the base outcome checks, then the boundary event limits, then the
    /// microflow and mapping errors.
    /// </summary>
    internal override void Check(IProblems problems)
    {
        base.Check(problems);
        var microflow = this.MicroflowId?.Resolve(this);
        this.CheckBoundaryEvents(problems);
        if (microflow == null)
        {
            problems.AddError(ProblemDescriptions.CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED("Microflow")).AtProperty(this, nameof(this.Microflow));
        }
        else
        {
            if (!this.MappingIsValid())
            {
                problems.AddError(ProblemDescriptions.CE6685__PARAMETERS_OF_MICROFLOW_HAVE_CHANGED).At(this);
                // Returns early on stale mappings so per-mapping errors are not piled onto
                // mappings that no longer match the microflow.
                return;
            }

            foreach (var mapping in this.ParameterMappings)
            {
                // The de-camel-cased name serves both as the message text and as the property key
                // the error is attached to.
                var parameterName = mapping.ParameterId.Name.DeCamelCase();
                if (mapping.Expression == null)
                {
                    problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(parameterName)).AtProperty(this, parameterName);
                }
                else
                {
                    mapping.Expression.Check(this, problems, parameterName);
                }
            }
        }
    }

    public void CollectUsages(AddUsageCallback addUsage) => addUsage(this, this.MicroflowId, nameof(this.Microflow));

    public override string GetHelpPageName() => "call-microflow";
}
