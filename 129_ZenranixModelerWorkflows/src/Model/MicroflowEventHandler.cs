/*
 * Ties a workflow event to a microflow chosen by identifier, resolves that microflow whenever it
 * is needed, and checks that it fits the event. Both Check overloads first run
 * HasValidMicroflowConfiguration, which needs the microflow to resolve, the enclosing workflow (if
 * any) to have a parameter entity, and a void return type. They then compare the microflow's
 * parameter types either against three fixed required types or against one main type plus optional
 * types, and add one error listing what was expected and what was found. ParameterMappings is
 * rebuilt on every read by matching workflow data types to single microflow parameters. The
 * enclosing workflow is found only through a container that is a workflow element or a
 * WorkflowEventHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "MicroflowEventHandler", SdkName = "Workflows$MicroflowEventHandler")]
    public sealed class MicroflowEventHandler : DocumentObject<IDocumentObject>, IHasUsages
    {
        /// <summary>
        /// Keeping the identifier in UndoAware lets changes to it be undone. The container-only
        /// constructor starts it at null.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier> _microflowId;

        /// <summary>
        /// Chains to the container constructor first, so _microflowId exists before the MicroflowId
        /// setter writes to it.
        /// </summary>
        public MicroflowEventHandler(IDocumentObject container, MicroflowIdentifier microflowIdentifier)
            : this(container)
        {
            MicroflowId = microflowIdentifier;
        }

        /// <summary>
        /// Nothing is cached: each read resolves the identifier again through IdentifierUtil. A
        /// null identifier gives null, and setting null clears the identifier.
        /// </summary>
        public IMicroflow Microflow
        {
            get
            {
                if (MicroflowId == null)
                {
                    return null;
                }
                return IdentifierUtil.Resolve(MicroflowId, this);
            }

            set
            {
                MicroflowId = value != null ? value.Identifier : null;
            }
        }

        /// <summary>
        /// Any other container gives None. Then the parameter-entity test is skipped, no
        /// WorkflowContext mapping is made, and no entity type is added to the optional types.
        /// </summary>
        private Option<Workflow> GetWorkflow()
        {
            switch (Container)
            {
                case IWorkflowElement workflowElement:
                return workflowElement.GetWorkflow();
                case WorkflowEventHandler eventHandler:
                return eventHandler.GetWorkflow();
                default:
                return Option.None;
            }
        }

        /// <summary>
        /// Returns no parameters when Microflow does not resolve. Check reaches this only after
        /// HasValidMicroflowConfiguration has found the microflow.
        /// </summary>
        private IList<IMicroflowParameter> GetParameters()
        {
            return Microflow?.GetParameters() ?? new List<IMicroflowParameter>();
        }

        /// <summary>
        /// Builds one Option per candidate variable, and Values() keeps only the present ones. For
        /// example, a microflow whose only parameters match WorkflowRecord and WorkflowEvent gets
        /// two mappings, "$WorkflowRecord" then "$WorkflowEvent", in list order. The last entry
        /// maps the workflow's parameter entity, as an object type, to "$WorkflowContext".
        /// </summary>
        private IList<MicroflowCallParameterMapping> GetParameterMappings()
        {
            return this.JustDo(() =>
                new List<Option<MicroflowCallParameterMapping>>
                {
                    GetParameter(WorkflowDataTypes.WorkflowRecord).Select(p => ToParameterMapping(p, "WorkflowRecord")),
                    GetParameter(WorkflowDataTypes.WorkflowActivityRecord).Select(p => ToParameterMapping(p, "WorkflowActivityRecord")),
                    GetParameter(WorkflowDataTypes.WorkflowEvent).Select(p => ToParameterMapping(p, "WorkflowEvent")),
                    GetParameter(WorkflowDataTypes.Workflow).Select(p => ToParameterMapping(p, "WorkflowInstance")),
                    GetParameter(WorkflowDataTypes.UserTask).Select(p => ToParameterMapping(p, "CurrentTask")),
                    GetWorkflow().Select(w => w.ParameterEntity.ValueOrDefault()).Select(e => GetParameter(DataType.Object(e)).Select(p => ToParameterMapping(p, "WorkflowContext")).ValueOrDefault())
                }.Values().ToList());
        }

        private Option<IMicroflowParameter> GetParameter(DataType parameterType)
        {
            // More than one parameter accepting the type, or no match, yields None.
            return Option.From(GetParameters().SingleOrDefaultSafe(x => parameterType.CanBeUsedAs(this, x.Type)));
        }

        /// <summary>
        /// Builds the expression by prefixing the variable name with "$"; for example,
        /// "CurrentTask" becomes "$CurrentTask".
        /// </summary>
        private MicroflowCallParameterMapping ToParameterMapping(IMicroflowParameter parameter, string variableName)
        {
            return new MicroflowCallParameterMapping(this)
            {
                ParameterId = (MicroflowParameterIdentifier)parameter.Identifier,
                Expression = MicroflowExpression.FromString("$" + variableName)
            };
        }

        /// <summary>
        /// Used for handlers with a fixed signature. Validation stops early, with no parameter
        /// error, when the configuration fails or when the parameters already match.
        /// </summary>
        public void Check(IProblems problems, string propertyName)
        {
            if (!HasValidMicroflowConfiguration(problems, propertyName))
            {
                return;
            }

            if (HasValidParameters())
            {
                return;
            }

            var required = StringUtil.CommasAnd(GetRequiredParameterTypes().Select(dt => $"'{dt}'"), " and ");
            // Lists the actual parameters the same way as the required ones, or says "no
            // parameters" when the microflow has none.
            var actual = GetParameters().Count == 0 ? "no parameters" : StringUtil.CommasAnd(GetParameters().Select(p => $"'{p}'"), " and ");
            problems
                .AddError(ProblemDescriptions.CE6691__MICROFLOW_SELECTED_FOR_EVENT_HANDLER_SHOULD_ACCEPT(required, Description.TypeAndName(Microflow, true, true), actual))
                .AtProperty(this, propertyName);
        }

        /// <summary>
        /// Used for handlers whose signature centres on mainDataType, with extra types allowed from
        /// GetOptionalParameterTypes.
        /// </summary>
        public void Check(IProblems problems, string propertyName, DataType mainDataType)
        {
            if (!HasValidMicroflowConfiguration(problems, propertyName))
            {
                return;
            }

            if (HasValidParameters(mainDataType))
            {
                return;
            }

            var optional = GetOptionalParameterTypes(mainDataType);

            // The main type comes first; each optional type is tagged "[optional]".
            var required = StringUtil.CommasAnd(optional.Select(dt => $"'{dt}' [optional]").Prepend($"'{mainDataType}'"), " and ");
            var actual = GetParameters().Count == 0 ? "no parameters" : StringUtil.CommasAnd(GetParameters().Select(x => $"'{x}'"), " and ");
            // Passes "s" when any optional type exists, so the message can use the plural.
            problems
                .AddError(ProblemDescriptions.CE6688__MICROFLOW_SELECTED_FOR_WORKFLOW_EVENT_SHOULD_ACCEPT(optional.Any() ? "s" : "", required, Description.TypeAndName(Microflow, true, true), actual))
                .AtProperty(this, propertyName);
        }

        /// <summary>
        /// Resolves the identifier itself rather than going through Microflow. The order matters: a
        /// missing microflow is reported first and stops the check, then the parameter entity is
        /// tested, then the return type.
        /// </summary>
        private bool HasValidMicroflowConfiguration(IProblems problems, string propertyName)
        {
            var microflow = MicroflowId != null ? IdentifierUtil.Resolve(MicroflowId, this) : null;
            if (microflow == null)
            {
                problems
                    .AddError(ProblemDescriptions.CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED("Microflow"))
                    .AtProperty(this, propertyName);
                return false;
            }

            var workflow = GetWorkflow();

            if (workflow.HasValue)
            {
                if (!workflow.Select(w => w.ParameterEntity).HasValue)
                {
                    return false;//Workflow does not have parameter entity generating error to set the entity parameter.
                }
            }

            // Any non-void return type is reported as CE5012 against the same property.
            if (microflow.ReturnType != DataType.Void)
            {
                problems
                    .AddError(ProblemDescriptions.CE5012__INCORRECT_RETURN_TYPE("microflow", DataType.Void.ToString()))
                    .AtProperty(this, propertyName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// For example, with mainDataType UserTask and a workflow whose parameter entity is E, the
        /// result is [Workflow, object of E]. With no enclosing workflow, only [Workflow] is
        /// returned. Any other main type with no workflow gives an empty list.
        /// </summary>
        private IList<DataType> GetOptionalParameterTypes(DataType mainDataType)
        {
            var entityTypes = new List<DataType>();

            if (mainDataType == WorkflowDataTypes.UserTask)
            {
                entityTypes.Add(WorkflowDataTypes.Workflow);
            }

            // Adds the object type of the workflow's parameter entity only when the enclosing
            // workflow is found.
            GetWorkflow().Select(workflow => workflow.ParameterEntity.ValueOrDefault())
                .Select(DataType.Object)
                .Do(dataType =>
                {
                    entityTypes.Add(dataType);
                });

            return entityTypes;
        }

        private IList<DataType> GetRequiredParameterTypes()
        {
            return new List<DataType>
            {
                WorkflowDataTypes.WorkflowEvent,
                WorkflowDataTypes.WorkflowRecord,
                WorkflowDataTypes.WorkflowActivityRecord
            };
        }

        /// <summary>
        /// Passes only when there are exactly three parameters, no required type matches more than
        /// one of them, and every parameter matches some required type. A fourth parameter fails
        /// the count test. noUnnecessaryParameters is true when some parameter matches no required
        /// type, so the result needs it to be false. Matching here uses Microflow as the
        /// CanBeUsedAs context, while GetParameter uses this handler.
        /// </summary>
        private bool HasValidParameters()
        {
            var requiredTypes = GetRequiredParameterTypes();
            var microflowParameters = GetParameters().Select(p => p.Type).ToList();
            var allParametersCanBeUsedOnce = requiredTypes.Count == microflowParameters.Count
                                             && requiredTypes.All(t => microflowParameters.Count(p => t.CanBeUsedAs(Microflow, p)) <= 1);
            var noUnnecessaryParameters = microflowParameters.Any(pt => requiredTypes.All(rt => !rt.CanBeUsedAs(Microflow, pt)));
            var allParametersCanBeUsed = microflowParameters.All(pt => requiredTypes.Any(ot => ot.CanBeUsedAs(Microflow, pt)));
            return allParametersCanBeUsedOnce
                   && allParametersCanBeUsed
                   && !noUnnecessaryParameters;
        }

        /// <summary>
        /// Exactly one parameter must match the main type, each optional type may match at most one
        /// parameter, and every parameter must match the main type or an optional type. A second
        /// parameter of the main type therefore fails mainParameterCanBeUsedOnce.
        /// </summary>
        private bool HasValidParameters(DataType mainDataType)
        {
            var optionalTypes = GetOptionalParameterTypes(mainDataType);
            var microflowParameters = GetParameters().Select(p => p.Type).ToList();
            var mainParameterCanBeUsedOnce = microflowParameters.Count(pt => mainDataType.CanBeUsedAs(Microflow, pt)) == 1;
            var noUnnecessaryParameters = optionalTypes.All(ot => microflowParameters.Count(pt => ot.CanBeUsedAs(Microflow, pt)) <= 1);
            var allParametersCanBeUsed = microflowParameters.All(pt => mainDataType.CanBeUsedAs(Microflow, pt) || optionalTypes.Any(ot => ot.CanBeUsedAs(Microflow, pt)));
            return mainParameterCanBeUsedOnce
                   && noUnnecessaryParameters
                   && allParametersCanBeUsed;
        }

        /// <summary>
        /// Creates the undo-aware identifier with a null start value, so a new handler has no
        /// microflow until one is assigned.
        /// </summary>
        public MicroflowEventHandler(IDocumentObject container)
            : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
        }

        #region Properties

        [ModelProperty("Microflow", RetentionType.Full, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier? MicroflowId
        {
            get
            {
                return _microflowId.Value;
            }
            set
            {
                _microflowId.Value = value;
            }
        }

        /// <summary>
        /// Has no backing field; each read recomputes the mappings from the microflow's current
        /// parameters.
        /// </summary>
        [ModelProperty("ParameterMappings", RetentionType.Partially, SdkName = "parameterMappings")]
        private IList<MicroflowCallParameterMapping> ParameterMappings => GetParameterMappings();

        #endregion
        /// <summary>
        /// Reports the microflow identifier under "Microflow", even when it is null.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, MicroflowId, "Microflow");
        }
    }
}
