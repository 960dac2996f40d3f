/*
 * Models a microflow step that calls a Java action. It holds a reference to the Java action, one
 * mapping per parameter, optional queue settings for running in the background, and whether the
 * result goes into a variable and under what name. ReturnType combines the variable flag with the
 * resolved action's return type, and Variable and the runtime output name depend on it. Check adds
 * errors that apply only to queued calls. Runtime-only model properties give a copy of the
 * mappings with unfilled optional parameters set to "empty". Every stored value sits in an
 * UndoAware wrapper owned by this action, so edits go through undo.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.ModelSDK.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    [UINameAttribute("Call Java action")]
    [AllowedFlows((AllowedIn)3)]
    [ModelClass("Microflows", "JavaActionCallAction", SdkName = "Microflows$JavaActionCallAction")]
    public sealed class JavaActionCallAction : MicroflowAction, ICodeActionCallAction<JavaAction, JavaActionParameter, JavaActionParameterMapping>, IMicroflowAction, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IMaybeVariableSource, IUseVariable, IUseVariableBase, ICanBeQueued, IHasUsages
    {
        /// <summary>
        /// The constructor starts the return-variable flag at this same value, so a new call stores
        /// its result unless the flag is turned off.
        /// </summary>
        public const bool DEFAULT_USE_RETURN_VARIABLE = true;

        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "(resultVariable)";

        /// <summary>
        /// Each stored field is wrapped in UndoAware or UndoAwareList with this action as owner,
        /// and reads and writes always go through the wrapper's Value.
        /// </summary>
        private readonly UndoAware<JavaActionIdentifier> _javaActionId;

        private readonly UndoAware<QueueSettings> _queueSettings;

        /// <summary>
        /// Mappings added through AddParameterMapping get this action as their Container, so their
        /// parameter identifiers resolve relative to this call.
        /// </summary>
        private readonly UndoAwareList<JavaActionParameterMapping> parameterMappings;

        private readonly UndoAware<bool> _useReturnVariable;

        private readonly UndoAware<string> _outputVariableName;

        /// <summary>
        /// Read-only view; changes must go through the Add, Remove, Clear and AddOrReplace methods
        /// so the Container rule holds.
        /// </summary>
        public ReadOnlyList<JavaActionParameterMapping> ParameterMappings => EnumerableUtil.ReadOnly(parameterMappings);

        /// <summary>
        /// Generic view of JavaActionId for the shared call-action interface; the setter casts, so
        /// any Identifier that is not a JavaActionIdentifier throws InvalidCastException, while
        /// null passes through.
        /// </summary>
        public Identifier ActionId
        {
            get
            {
                return JavaActionId;
            }
            set
            {
                JavaActionId = (JavaActionIdentifier)value;
            }
        }

        /// <summary>
        /// Resolved again on each read relative to this action; null when no Java action id is set.
        /// </summary>
        public JavaAction Action => JavaActionId?.Resolve(this);

        /// <summary>
        /// Turning off UseReturnVariable forces Void, which makes Variable null and the runtime
        /// output name null, whatever the Java action returns.
        /// </summary>
        public DataType ReturnType
        {
            get
            {
                if (!UseReturnVariable)
                {
                    return DataType.Void;
                }
                return DefaultReturnType;
            }
        }

        /// <summary>
        /// Unknown when no action is resolved or it declares no return type. A generic return type
        /// has its type parameters mapped to entity ids through this call, so the result depends on
        /// what the call's mappings supply.
        /// </summary>
        public DataType DefaultReturnType
        {
            get
            {
                MxType returnType = Action?.ReturnType;
                if (returnType == null)
                {
                    return DataType.Unknown;
                }
                return returnType.ResolveDataTypeBasedOnTypeParameters((TypeParameter tp) => CodeActionCallActionUtil.GetEntityIdForTypeParameter(this, Action, tp));
            }
        }

        /// <summary>
        /// Only value-returning calls define a variable; the pointer reads and writes VariableName,
        /// so a rename through the definition updates OutputVariableName.
        /// </summary>
        public new VariableDefinition Variable
        {
            get
            {
                if (!ReturnType.IsValue)
                {
                    return null;
                }
                return VariableDefinition.New(PointerUtil.New(() => VariableName, delegate (string v)
                {
                    VariableName = v;
                }), ReturnType);
            }
        }

        public string VariableName
        {
            get
            {
                return OutputVariableName;
            }
            set
            {
                OutputVariableName = value;
            }
        }

        /// <summary>
        /// Shared call-action checks run first; the rest apply only when the call is queued and
        /// names a Java action.
        /// </summary>
        public override void Check(IProblems problems)
        {
            CodeActionCallActionUtil.Check(this, problems);
            if (QueueSettings?.QueueId != null && ActionId != null)
            {
                // Each mapping whose parameter type cannot run in the background yields one type
                // name; duplicates are removed so several parameters of the same type give a
                // single entry in the one error.
                List<string> list = ParameterMappings.Select(UnsupportedJavaCallParameterType).Where((Option<string> id) => id.HasValue).Select((Option<string> id) => id.Value)
                    .Distinct()
                    .ToList();
                if (list.Count > 0)
                {
                    problems.AddError(ProblemDescriptions.CE7037__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_JAVA_ACTIONS_TO_BE_EXECUTED_IN_BACKGROUND(list.CommasAnd(" and "))).At(this);
                }
                // This uses the Java action's declared return type, not ReturnType, so switching
                // off UseReturnVariable does not clear the error for a value-returning action.
                if (!Action.ReturnType.ToDataType().IsVoid)
                {
                    problems.AddError(ProblemDescriptions.CE7038__RETURN_TYPE_SHOULD_BE_VOID_FOR_JAVA_ACTIONS_TO_BE_EXECUTED_IN_BACKGROUND).At(this);
                }
                // Retry rules are checked only when queue settings carry a retry setting.
                if (QueueSettings?.Retry != null)
                {
                    QueueHelpers.CheckRetry(this, problems, QueueSettings.Retry);
                }
            }
        }

        /// <summary>
        /// Null when the action is not inside a microflow; otherwise the microflow's context over
        /// the variables in scope at this action.
        /// </summary>
        public override IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            return GetMicroflow()?.CreateExpressionContext(base.ScopeVariables, expectedTypes);
        }

        /// <summary>
        /// The identifier combines the current JavaActionId with the parameter name; the mapping is
        /// not added to the list, so the caller must add it.
        /// </summary>
        public JavaActionParameterMapping CreateParameterMapping(string parameterName, ICodeActionParameterValue value)
        {
            return new JavaActionParameterMapping(this, new JavaActionParameterIdentifier(JavaActionId, parameterName), value);
        }

        public void ClearParameterMappings()
        {
            parameterMappings.Clear();
        }

        public void AddParameterMapping(JavaActionParameterMapping mapping)
        {
            // The container is set before the add so the mapping already resolves against this
            // action when it enters the list.
            mapping.Container = this;
            parameterMappings.Add(mapping);
        }

        public void RemoveParameterMapping(JavaActionParameterMapping mapping)
        {
            parameterMappings.Remove(mapping);
        }

        public void AddOrReplaceParameterMapping(JavaActionParameterMapping mapping)
        {
            // Only the first mapping with an equal ParameterId is replaced; the new mapping is
            // appended at the end, so its position in the list can change.
            JavaActionParameterMapping javaActionParameterMapping = parameterMappings.FirstOrDefault((JavaActionParameterMapping existingMapping) => existingMapping.ParameterId == mapping.ParameterId);
            if (javaActionParameterMapping != null)
            {
                RemoveParameterMapping(javaActionParameterMapping);
            }
            AddParameterMapping(mapping);
        }

        protected override bool? HasRuntimeSideEffect => null;

        protected override bool AllowContinueErrorHandling => true;

        /// <summary>
        /// Caption order: the exposed microflow action caption, then the Java action name, then the
        /// base caption.
        /// </summary>
        public override string GetCaption()
        {
            if (Action != null && Action.IsExposedAsMicroflowAction)
            {
                return Action.MicroflowActionInfo.Caption.NotI18n();
            }
            if (!string.IsNullOrEmpty(JavaActionId?.Name))
            {
                return JavaActionId.Name.NotI18n();
            }
            return base.GetCaption();
        }

        /// <summary>
        /// Only the parameter values are rewritten; the output variable name is not changed here.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            foreach (JavaActionParameterMapping parameterMapping in parameterMappings)
            {
                parameterMapping.RenameVariable(oldName, newName);
            }
        }

        /// <summary>
        /// Variables from all mappings are flattened into one list without removing duplicates.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            return parameterMappings.SelectMany((JavaActionParameterMapping pm) => pm.GetUsedVariables()).ToList();
        }

        [CanBeNull]
        internal string GetOutputVariableNameRuntime()
        {
            // Void covers both an action returning nothing and UseReturnVariable being false.
            if (ReturnType.IsVoid)
            {
                return null;
            }
            return VariableName;
        }

        /// <summary>
        /// Returns the name of a parameter type that cannot be queued, or None. A basic type
        /// without a type parameter is checked directly. With a type parameter, the entity comes
        /// from the supplied value in a context with no expected types, and "Any Object" is
        /// reported when none can be found. Every non-basic type is reported by its ToString.
        /// </summary>
        private Option<string> UnsupportedJavaCallParameterType(JavaActionParameterMapping param)
        {
            if (param.Parameter.Type is BasicParameterType basicParameterType)
            {
                if (basicParameterType.GetTypeParameter() == null)
                {
                    return QueueHelpers.UnsupportedMicroflowParameterType(param.Parameter.Type.GetMxType().ToDataType(), this);
                }
                IMicroflowExpressionContext microflowExpressionContext = CreateExpressionContext(new DataType[0]);
                EntityIdentifier entityIdentifier = param.Value.GetEntityId(microflowExpressionContext);
                if (entityIdentifier == null)
                {
                    return Option.Some("Any Object");
                }
                return QueueHelpers.UnsupportedMicroflowParameterType(DataType.Object(entityIdentifier), this);
            }
            return Option.Some(param.Parameter.Type.ToString());
        }

        [ModelProperty("Queue", 0)]
        public QueueIdentifier OldQueueId { get; set; }

        /// <summary>
        /// The queue of the action's queue settings; setting a queue creates the settings, and
        /// clearing it removes them.
        /// </summary>
        public QueueIdentifier QueueId
        {
            get => QueueSettings?.QueueId;
            set
            {
                // Clearing the queue drops the whole settings object, retry included, while
                // changing it keeps the existing settings and updates only the queue.
                if (value == null)
                    QueueSettings = null;
                else if (QueueSettings == null)
                    QueueSettings = new QueueSettings(this) { QueueId = value };
                else
                    QueueSettings.QueueId = value;
            }
        }

        private IList<JavaActionParameterMapping> GetParameterMappingsRuntime()
        {
            // Works on a copy, so the stored mappings are never replaced by the filled-in ones.
            return FillMissingOptionalValues(parameterMappings.ToList(), this);
        }

        /// <summary>
        /// Keeps count and order. Filled mappings are returned as they are. An unfilled mapping
        /// whose type may be optional is replaced by a new one with the expression "empty". Any
        /// other unfilled mapping throws NotSupportedException. For example, with mappings a
        /// (filled), b (unfilled, optional) and c (filled), the result is a, a new b set to
        /// "empty", and c.
        /// </summary>
        public static IList<JavaActionParameterMapping> FillMissingOptionalValues(IList<JavaActionParameterMapping> parameterMappings, JavaActionCallAction action)
        {
            return parameterMappings.Select(delegate (JavaActionParameterMapping parameterMapping)
            {
                if (parameterMapping.Value.IsFilledIn)
                {
                    return parameterMapping;
                }
                if (parameterMapping.Parameter.Type.CanBeOptionalJavaActionParameter())
                {
                    BasicCodeActionParameterValue parameterValue = new BasicCodeActionParameterValue(null, MicroflowExpression.FromString("empty"));
                    // Built through the action, so the new identifier uses the action's current
                    // JavaActionId rather than the old mapping's.
                    return action.CreateParameterMapping(parameterMapping.Parameter.Name, parameterValue);
                }
                throw new NotSupportedException($"For parameter {parameterMapping.Parameter.Name} of {action.Action.Name} action no value was filled in. Its type requires a value.");
            }).ToList();
        }

        /// <summary>
        /// A new call starts with no Java action, no queue, no mappings, the return variable on,
        /// and the name "(resultVariable)".
        /// </summary>
        public JavaActionCallAction(ActionActivity container)
            : base(container)
        {
            _javaActionId = new UndoAware<JavaActionIdentifier>(this, null);
            _queueSettings = new UndoAware<QueueSettings>(this, null);
            parameterMappings = new UndoAwareList<JavaActionParameterMapping>(this);
            _useReturnVariable = new UndoAware<bool>(this, true);
            _outputVariableName = new UndoAware<string>(this, "(resultVariable)");
        }

        /// <summary>
        /// Optional in the model, so null is a valid stored state and Action is then null.
        /// </summary>
        [ModelProperty("JavaAction", (RetentionType)2, SdkName = "javaAction", Optional = true)]
        public JavaActionIdentifier JavaActionId
        {
            get
            {
                return _javaActionId.Value;
            }
            set
            {
                _javaActionId.Value = value;
            }
        }

        [ModelProperty("QueueSettings", (RetentionType)2, SdkName = "queueSettings", Optional = true)]
        public QueueSettings QueueSettings
        {
            get
            {
                return _queueSettings.Value;
            }
            set
            {
                // The value is stored before its Container is set; null simply clears the
                // settings.
                _queueSettings.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        /// <summary>
        /// Both properties share the model name ParameterMappings; this one exposes the stored
        /// list, while the runtime one computes a filled copy on each read.
        /// </summary>
        [ModelProperty("ParameterMappings", (RetentionType)1, SdkName = "parameterMappings")]
        private IList<JavaActionParameterMapping> ParameterMappingsStorage => parameterMappings;

        [ModelProperty("ParameterMappings", (RetentionType)3, SdkName = "parameterMappingsRuntime")]
        private IList<JavaActionParameterMapping> ParameterMappingsRuntime => GetParameterMappingsRuntime();

        [ModelProperty("UseReturnVariable", (RetentionType)1, SdkName = "useReturnVariable")]
        public bool UseReturnVariable
        {
            get
            {
                return _useReturnVariable.Value;
            }
            set
            {
                _useReturnVariable.Value = value;
            }
        }

        /// <summary>
        /// Kept even when the result is not used; consumers that need to tell the difference read
        /// the runtime variant below.
        /// </summary>
        [ModelProperty("ResultVariableName", (RetentionType)1, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get
            {
                return _outputVariableName.Value;
            }
            set
            {
                _outputVariableName.Value = value;
            }
        }

        /// <summary>
        /// Same model name as OutputVariableName, but null whenever ReturnType is void.
        /// </summary>
        [ModelProperty("ResultVariableName", (RetentionType)3, SdkName = "outputVariableNameRuntime")]
        private string OutputVariableNameRuntime => GetOutputVariableNameRuntime();

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Records the Java action reference so usage searches find this call.
            addUsage(this, JavaActionId, "Java action");
        }

        public override string GetHelpPageName()
        {
            return "java-action-call";
        }
    }
}
