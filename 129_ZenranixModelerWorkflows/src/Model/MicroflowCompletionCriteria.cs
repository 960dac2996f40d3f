/*
 * Models a multi-user task completion criterion that hands the decision to a microflow, stored by
 * reference. Check validates that microflow: it must be set and return a String, and its
 * parameters must come from a fixed set of types plus the enclosing workflow's parameter entity,
 * with each type matching at most one parameter. Each read of ParameterMappings rebuilds one
 * mapping for every accepted type that matches exactly one parameter, and binds it to a fixed
 * variable. CollectUsages reports the referenced microflow so it shows up when usages are
 * searched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Workflows.Model
{
    [UINameAttribute("Microflow")]
    [ModelClassAttribute("Workflows", "MicroflowCompletionCriteria", SdkName = "Workflows$MicroflowCompletionCriteria")]
    public sealed class MicroflowCompletionCriteria : UserTaskCompletionCriteria, IHasUsages
    {
        /// <summary>
        /// Serves both as the name shown in problem messages and as the property those problems are
        /// attached to.
        /// </summary>
        private const string PROPERTY_NAME = "Decision microflow";
        /// <summary>
        /// Types a decision microflow may accept; the workflow's context entity type is not listed
        /// here because it depends on the enclosing workflow, so Check adds it per call.
        /// </summary>
        private static readonly HashSet<DataType> supportedParameterTypes = new HashSet<DataType>
        {
            MicroflowActions.WorkflowDataTypes.UserTaskOutcomeList,
            DataType.Integer,
            MicroflowActions.WorkflowDataTypes.Workflow,
            MicroflowActions.WorkflowDataTypes.UserTask
        };

        /// <summary>
        /// Held in an UndoAware wrapper so edits to the reference take part in undo; it starts as
        /// null from the constructor.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier> _microflowId;

        public MicroflowCompletionCriteria(IDocumentObject container)
            : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
        }

        /// <summary>
        /// Resolves the identifier on every read, so it is null whenever no identifier is set or
        /// resolution gives null; setting it stores only the identifier.
        /// </summary>
        private IMicroflow Microflow
        {
            get => MicroflowId?.Resolve(this);
            set => MicroflowId = value?.Identifier;
        }

        [ModelProperty("Microflow", RetentionType.Reference, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get => _microflowId.Value;
            set => _microflowId.Value = value;
        }

        /// <summary>
        /// Not stored; every read recomputes the list from the current microflow's parameters, so
        /// the mappings follow changes to that microflow's signature.
        /// </summary>
        [ModelProperty("ParameterMappings", RetentionType.Containment, SdkName = "parameterMappings")]
        private IList<MicroflowCallParameterMapping> ParameterMappings => GetParameterMappings();

        internal Option<Workflow> GetWorkflow()
        {
            // The criteria's container is read as a MultiUserTaskActivity, and that activity's own
            // container leads to the workflow; a null container gives None.
            IWorkflowElement container = (Container as MultiUserTaskActivity).Container;
            if (container != null)
            {
                return container.GetWorkflow();
            }

            return Option.None;
        }

        internal override void Check(IProblems problems)
        {
            if (Microflow == null)
            {
                problems.AddError(ProblemDescriptions.CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED(PROPERTY_NAME))
                   .AtProperty(this, PROPERTY_NAME);
                // The remaining checks read the microflow's return type and parameters, so they
                // stop here when none is resolved.
                return;
            }

            // A wrong return type is reported without returning, so parameter problems are still
            // listed in the same pass.
            if (Microflow.ReturnType != DataType.String)
            {
                problems.AddError(ProblemDescriptions.CE5012__INCORRECT_RETURN_TYPE(
                        PROPERTY_NAME,
                        DataType.String.ToString()))
                   .AtProperty(this, PROPERTY_NAME);
            }

            var allParameterTypes = new HashSet<DataType>();
            allParameterTypes.AddRange(supportedParameterTypes);

            Option<Workflow> workflow = GetWorkflow();

            // The context entity becomes an accepted type only when the workflow exists and
            // defines a parameter entity.
            if (workflow.HasValue && workflow.Value.ParameterEntity.HasValue)
            {
                allParameterTypes.Add(DataType.Object(workflow.Value.ParameterEntity.Value));
            }

            IList<IMicroflowParameter> parameters = Microflow.GetParameters();

            // Each accepted type may match at most one parameter, because GetParameter maps no
            // parameter when two parameters match the same type.
            bool validUpToOptionalParameterTypes = allParameterTypes
               .All(t => parameters.Count(p => t.CanBeUsedAs(this.Microflow, p.Type)) <= 1);

            // True when some parameter can be bound to none of the accepted types. For example, a
            // microflow with two Integer parameters already fails the previous rule because
            // Integer matches twice.
            bool invalidParameters = parameters
                .Any(p => allParameterTypes
                    .All(t => !t.CanBeUsedAs(this.Microflow, p.Type)));

            if (!validUpToOptionalParameterTypes || invalidParameters)
            {
                // Every accepted type is listed as optional, since the rules above only limit
                // parameters and never require one.
                IEnumerable<string> parameterTypeNames = allParameterTypes.Select(t => $"'{t}' [optional]");
                problems.AddError(ProblemDescriptions.CE6690__MICROFLOW_SELECTED_FOR_DECISION_METHOD_EVENT_SHOULD_ACCEPT(
                        parameterTypeNames.CommasAnd(" and "),
                        Microflow.TypeAndName(),
                        Microflow.GetParameters().Select(p => $"'{p}'").CommasAnd(" and ")))
                   .AtProperty(this, PROPERTY_NAME);
            }
        }

        private IList<MicroflowCallParameterMapping> GetParameterMappings()
        {
            return this.JustDo(() =>
            {
                // Each lookup gives None unless exactly one parameter matches, so a matching
                // parameter is mapped to the named variable and any ambiguous one is left
                // unmapped.
                Option<MicroflowCallParameterMapping> userTaskVariable = GetParameter(MicroflowActions.WorkflowDataTypes.UserTask)
                   .Select(p => ToParameterMapping(p, "CurrentTask"));
                Option<MicroflowCallParameterMapping> requiredUserAmount = GetParameter(DataType.Integer)
                   .Select(p => ToParameterMapping(p, "RequiredUserAmount"));
                Option<MicroflowCallParameterMapping> outcomes = GetParameter(MicroflowActions.WorkflowDataTypes.UserTaskOutcomeList)
                   .Select(p => ToParameterMapping(p, "SelectedOutcomes"));
                Option<MicroflowCallParameterMapping> workflow = GetParameter(MicroflowActions.WorkflowDataTypes.Workflow)
                   .Select(p => ToParameterMapping(p, "WorkflowInstance"));
                // The context mapping is tried only when a workflow is found, and it uses the
                // workflow's parameter entity, read with ValueOrDefault, as the object type.
                Option<MicroflowCallParameterMapping> workflowContext = GetWorkflow()
                   .Select(workflow => workflow.ParameterEntity.ValueOrDefault())
                   .Select(e => GetParameter(DataType.Object(e))
                       .Select(p => ToParameterMapping(p, "WorkflowContext"))
                       .ValueOrDefault()
                   );
                // The options are collected in a fixed order (task, user amount, outcomes,
                // workflow, context) and then reduced with Values before the list is returned.
                return new List<Option<MicroflowCallParameterMapping>>
                    {
                        userTaskVariable,
                        requiredUserAmount,
                        outcomes,
                        workflow,
                        workflowContext
                    }
                   .Values().ToList();
            });
        }

        private Option<IMicroflowParameter> GetParameter(DataType parameterType)
        {
            // No microflow, more than one parameter accepting the type, or no match, yields None.
            return Option.From(Microflow?.GetParameters()
               .SingleOrDefaultSafe(x => parameterType.CanBeUsedAs(this, x.Type)));
        }

        private MicroflowCallParameterMapping ToParameterMapping(IMicroflowParameter parameter, string variableName)
        {
            // The expression refers to the variable by name with a leading "$", so "CurrentTask"
            // becomes "$CurrentTask".
            return new MicroflowCallParameterMapping(this)
            {
                ParameterId = (MicroflowParameterIdentifier)parameter.Identifier,
                Expression = MicroflowExpression.FromString("$" + variableName)
            };
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The identifier is reported under the label "Microflow".
            addUsage(this, MicroflowId, "Microflow");
        }
    }
}
