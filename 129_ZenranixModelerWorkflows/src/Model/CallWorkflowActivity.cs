/*
 * An activity that starts another workflow, passing it an object through a parameter mapping, with
 * optional asynchronous execution and boundary events. Unlike the microflow task, it has no
 * outcomes. The Workflow property resolves WorkflowId on each access, and setting it stores the
 * workflow's identifier. Check reports a missing workflow or stale mapping before checking each
 * mapping expression. Postprocess prepares those expressions with an object type expected for the
 * parameter's entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Expressions;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("Call workflow")]
[ModelClass("Workflows", "CallWorkflowActivity", SdkName = "Workflows$CallWorkflowActivity")]
public sealed class CallWorkflowActivity : WorkflowActivity, IPostprocess, IBoundaryEventContainer, IHasUsages
{
    /// <summary>
    /// Initial ExecuteAsync value given to every new instance in the constructor.
    /// </summary>
    public const bool DEFAULT_EXECUTE_ASYNC = false;

    private readonly UndoAware<WorkflowIdentifier?> _workflowId;
    private readonly UndoAwareList<WorkflowCallParameterMapping> parameterMappings;
    private readonly UndoAwareList<BoundaryEvent> boundaryEvents;
    private readonly UndoAware<bool> _executeAsync;

    public CallWorkflowActivity(Flow container) : base(container)
    {
        this._workflowId = new UndoAware<WorkflowIdentifier?>(this, null, false);
        this.parameterMappings = new UndoAwareList<WorkflowCallParameterMapping>(this);
        this.boundaryEvents = new UndoAwareList<BoundaryEvent>(this);
        this._executeAsync = new UndoAware<bool>(this, DEFAULT_EXECUTE_ASYNC, false);
    }

    [ModelProperty("Workflow", RetentionType.Snapshot, SdkName = "workflow", IsPublic = true, Optional = true)]
    public WorkflowIdentifier? WorkflowId
    {
        get => this._workflowId.Value;
        set => this._workflowId.Value = value;
    }

    [ModelProperty("ParameterMappings", RetentionType.Snapshot, SdkName = "parameterMappings")]
    public IList<WorkflowCallParameterMapping> ParameterMappings => this.parameterMappings;

    [ModelProperty("BoundaryEvents", RetentionType.Snapshot, SdkName = "boundaryEvents", IsPublic = true)]
    public IList<BoundaryEvent> BoundaryEvents => this.boundaryEvents;

    [ModelProperty("ExecuteAsync", RetentionType.Snapshot, SdkName = "executeAsync")]
    public bool ExecuteAsync
    {
        get => this._executeAsync.Value;
        set => this._executeAsync.Value = value;
    }

    public override string GetNamePrefix() => "callWorkflow";

    [CanBeNull]
    internal Workflow? Workflow
    {
        get => this.WorkflowId?.Resolve(this);
        // Assigning null clears WorkflowId.
        set => this.WorkflowId = value?.Identifier;
    }

    internal IMicroflowExpressionContext CreateExpressionContext()
    {
        // The left type is an object of the called workflow's parameter entity, falling back to
        // Unknown when no workflow resolves.
        DataType leftType =
            Option.From(this.Workflow).Select(x => x.ParameterEntity.ValueOrDefault()).Select(DataType.Object).ValueOrElse(() => DataType.Unknown);
        return WorkflowExpressionContext.CreateFullExpressionContext(this, leftType);
    }

    /// <summary>
    /// Looser than the microflow version. It needs only that the workflow has a parameter and that
    /// at least one mapping targets it, so leftover extra mappings still pass. A workflow without a
    /// parameter makes this false, and Check then reports CE1871.
    /// </summary>
    internal bool MappingIsValid() =>
        this.Workflow?.Parameter != null &&
        this.ParameterMappings.Any(m => this.Workflow!.Parameter.Identifier == m.ParameterId);

    internal override void Check(IProblems problems)
    {
        // Base checks and boundary event limits run before the workflow-specific checks.
        base.Check(problems);
        this.CheckBoundaryEvents(problems);
        if (this.Workflow == null)
        {
            problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this, "Workflow");
        }
        else
        {
            if (!this.MappingIsValid())
            {
                problems.AddError(ProblemDescriptions.CE1871__PARAMETERS_OF_WORKFLOW_HAVE_CHANGED).At(this);
                // Stops here so individual mapping errors are not reported against mappings that
                // no longer match the workflow.
                return;
            }

            foreach (var mapping in this.ParameterMappings)
            {
                // The de-camel-cased name is both the message argument and the property the error
                // is attached to.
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

    public void Postprocess()
    {
        foreach (var mapping in this.ParameterMappings)
        {
            // Expression-less mappings are left to Check, which reports them as missing values.
            if (mapping.Expression != null)
            {
                // A new context per mapping, because the expected type added below would otherwise
                // accumulate across parameters.
                var context = this.CreateExpressionContext();
                var parameter = mapping.ParameterId.Resolve(this);
                if (parameter != null)
                {
                    // The parameter expects an object of the entity it names; if it does not
                    // resolve, no expected type is added.
                    context.ExpectedTypes.Add(DataType.Object(parameter.EntityId));
                }

                mapping.Expression.PostProcess(context);
            }
        }
    }

    public void CollectUsages(AddUsageCallback addUsage) => addUsage(this, this.WorkflowId, nameof(this.Workflow));
}
