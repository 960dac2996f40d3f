/*
 * Models a decision in a microflow or nanoflow: it evaluates a boolean or enumeration condition
 * and sends control down the outgoing sequence flow whose case values match the result. The
 * condition, caption, error handling type and documentation are each kept in an undo-aware
 * wrapper, and the condition starts as an empty ExpressionSplitCondition. GenerateCaseValues
 * builds every value the condition can take. GetCaseValueProblem, FindCasesNotCovered,
 * GatherMissingFlows and Check compare that set with the outgoing flows. Breakpoint
 * post-processing, usages, variables and checks are handed to one lazily resolved breakpoint
 * manager that all instances share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
    [UIName("Decision")]
    [ModelClass("Microflows", "ExclusiveSplit", SdkName = "Microflows$ExclusiveSplit")]
    public sealed class ExclusiveSplit : MicroflowObject, ISplit, ICopyable, IHasUsages, IPostprocess, IUseVariables, ICanThrowError, IDocumentedObject, IHasMultilineCaption, IPostInsert
    {
        /// <summary>
        /// Static and lazy, so the manager is resolved on first use and then shared by every split.
        /// </summary>
        private static readonly Lazy<IBreakpointManager> breakpointManager = new Lazy<IBreakpointManager>(ServiceLocator.ObsoleteResolve<IBreakpointManager>);

        private const int DEFAULT_WIDTH = 90;
        private const int DEFAULT_HEIGHT = 60;

        public static readonly Dimensions DEFAULT_SIZE = new Dimensions(DEFAULT_WIDTH, DEFAULT_HEIGHT);

        public const int PADDING = 5;

        public const string DEFAULT_CAPTION = "";

        public const ErrorHandlingType DEFAULT_ERROR_HANDLING_TYPE = ErrorHandlingType.Rollback;

        public const string DEFAULT_DOCUMENTATION = "";

        [UINameProperty]
        public string Name { get { return Caption; } }

        /// <summary>
        /// Each stored property reads and writes through the Value of one of these wrappers, which
        /// the constructor creates.
        /// </summary>
        private readonly UndoAware<SplitCondition> _splitCondition;

        private readonly UndoAware<string> _caption;

        private readonly UndoAware<ErrorHandlingType> _errorHandlingType;

        private readonly UndoAware<string> _documentation;

        /// <summary>
        /// Gets a type of condition evaluated by this split.
        /// </summary>
        public DataType ConditionType
        {
            // For an ExpressionSplitCondition without an expression this is DataType.Unknown,
            // which makes Check skip its type and flow checks.
            get { return SplitCondition.Type; }
        }

        /// <summary>
        /// Controls both the allowed error handling types and whether OnPostInsert replaces a rule
        /// condition.
        /// </summary>
        private bool IsInsideNanoflow => GetDocument() is Nanoflow;

        /// <summary>
        /// Generate the set of <see cref="CaseValue"/>s corresponding to the values that the condition of this split can have
        /// </summary>
        public HashSet<CaseValue> GenerateCaseValues()
        {
            // A boolean condition gives {true, false}. An enumeration with values A and B gives
            // {A, B, (empty)}, three cases in all. Any other type, or an enumeration that cannot
            // be resolved, gives an empty set.
            HashSet<CaseValue> values = new HashSet<CaseValue>();

            if (ConditionType.Kind == DataTypeKind.Boolean)
            {
                values.Add(new EnumerationCase(null, "true"));
                values.Add(new EnumerationCase(null, "false"));
            }
            else if (ConditionType.IsEnumeration)
            {
                EnumerationIdentifier enumerationId = ConditionType.EnumerationId;
                // A null identifier skips resolution, and an unresolved enumeration adds no cases
                // at all, not even the empty case.
                IEnumeration enumeration = enumerationId == null ? null : IdentifierUtil.Resolve<IEnumeration>(enumerationId, this);

                if (enumeration != null)
                {
                    // Add all possible cases
                    foreach (IEnumerationValue enumerationValue in enumeration.Values)
                    {
                        values.Add(new EnumerationCase(null, enumerationValue.Name));
                    }

                    // Add the default (empty, undefined) case
                    values.Add(DefaultCaseValue);
                }
            }

            return values;
        }

        private static CaseValue DefaultCaseValue
        {
            // Stands for an enumeration value that is not set; a new instance is built on each
            // access.
            get { return new EnumerationCase(null, "(empty)"); }
        }

        /// <summary>
        /// Returns a problem description based on the a <see cref="CaseValue"/>, see <see cref="ProblemDescriptions"/>
        /// </summary>
        public Option<ProblemDescription> GetCaseValueProblem(CaseValue caseValue)
        {
            DataType conditionType = ConditionType;
            // While the condition type cannot be determined, no problem is reported for any case
            // value.
            if (conditionType.IsUnknown)
            {
                return Option.None;
            }

            List<SequenceFlow> outgoingFlows = GetOutgoingSequenceFlows(false, false);

            // Check if the enumeration valid valid and corresponds with this split
            if (!GenerateCaseValues().Contains(caseValue))
            {
                // For example, "true" on a flow leaving an enumeration split is not in the
                // generated set, so it is reported as a type mismatch.
                return ProblemDescriptions.CE0773__VALUE_MUST_BE_OF_TYPE(conditionType.ToString());
            }

            // Check if this case value is already used by another outgoing sequence flow
            bool valueFound = false;

            // The first flow that carries the value only sets the flag, and the error is returned
            // on the second. So with flows F1 and F2 both carrying "true", CE0771 comes back,
            // while a value carried by one flow or by none yields no problem.
            foreach (SequenceFlow flow in outgoingFlows)
            {
                if (flow.CaseValues.Contains(caseValue))
                {
                    if (valueFound)
                    {
                        return ProblemDescriptions.CE0771__VALUE_ALREADY_HANDLED_BY_ANOTHER_SEQUENCE_FLOW;
                    }

                    valueFound = true;
                }
            }

            return Option.None;
        }

        /// <summary>
        /// Annotation flows are always accepted, and any other non-sequence flow is refused. A
        /// sequence flow is accepted when there is no incoming sequence flow yet, or when it is
        /// already the first incoming flow and its origin shares this split's container.
        /// </summary>
        public override bool AcceptsIncomingFlow(Flow flow)
        {
            // We can always create an annotation flow
            if (flow is AnnotationFlow)
            {
                return true;
            }

            SequenceFlow seqFlow = flow as SequenceFlow;
            if (seqFlow == null)
            {
                return false;
            }

            List<SequenceFlow> incomingFlows = GetIncomingSequenceFlows();

            // Example: if flow F already comes in and a new flow G is offered, incomingFlows[0] is
            // F, not G, so G is refused.
            if (incomingFlows.Count > 0 && !ReferenceEquals(incomingFlows[0], flow))
            {
                return false; // we only accept an error handler when this is the only incoming sequence flow.
            }

            return incomingFlows.Contains(seqFlow)
                    ? ReferenceEquals(seqFlow.Origin.Container, Container) // accept only when we want to swap incoming sequence flows
                    : (incomingFlows.Count == 0); // accept when we are the first
        }

        /// <summary>
        /// Outgoing flows may not be annotation flows, and they may not lead to an object in a
        /// different container.
        /// </summary>
        public override bool AcceptsOutgoingFlow(Flow flow)
        {
            // We can not create a new annotation flow with this split as an origin.
            if (flow is AnnotationFlow)
            {
                return false;
            }

            // We can always make a selection of a new flow destination
            if (flow.Destination == null)
            {
                return true;
            }

            return ReferenceEquals(flow.Destination.Container, Container);
        }

        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            // The context is built by the enclosing microflow from this split's ScopeVariables, so
            // expressions resolve against the variables in scope here.
            return GetMicroflow().CreateExpressionContext(ScopeVariables, expectedTypes);
        }

        public bool CanBeCopied()
        {
            return true;
        }

        public ICopyable GetCopy()
        {
            // The copy is placed in the same container as this split.
            return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
        }

        public void Postprocess()
        {
            breakpointManager.Value.Postprocess(this);
        }

        /// <summary>
        /// Brings an inserted split in line with its document. For example, the default Rollback is
        /// not in the nanoflow list, which holds only Abort, so it is replaced by
        /// DefaultErrorHandlingType. A rule condition inside a nanoflow is replaced by a new, empty
        /// expression condition, and the rule is dropped.
        /// </summary>
        public void OnPostInsert()
        {
            if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
            {
                ErrorHandlingType = DefaultErrorHandlingType;
            }

            if (IsInsideNanoflow && SplitCondition is RuleSplitCondition)
                SplitCondition = new ExpressionSplitCondition(this);
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            breakpointManager.Value.CollectUsages(addUsage, this);
        }

        /// <summary>
        /// The error handling, condition, breakpoint and loop checks always run. The type checks
        /// run only when the condition type is known, and flow coverage is checked only for boolean
        /// or enumeration conditions.
        /// </summary>
        public override void Check(IProblems problems)
        {
            if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
            {
                problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED).At(this);
            }

            SplitCondition.Check(problems);

            breakpointManager.Value.Check(this, problems);

            // A split whose container is nested directly in a looped activity must keep the
            // default error handling type.
            if (ErrorHandlingType != DefaultErrorHandlingType && Container.Container is LoopedActivity)
            {
                problems.AddError(ProblemDescriptions.CE0644__WRONG_ERROR_HANDLING_TYPE_INSIDE_LOOPED_ACTIVITY(DefaultErrorHandlingType.GetCaption()))
                        .At(this);
            }

            DataType conditionType = ConditionType;

            if (conditionType.IsKnown)
            {
                if (conditionType.Kind != DataTypeKind.Boolean && conditionType.Kind != DataTypeKind.Enumeration)
                {
                    problems.AddError(ProblemDescriptions.CE0078__CONDITION_SHOULD_BE_OF_TYPE_BOOLEAN_OR_ENUMERATION_BUT_OF_TYPE(conditionType.ToString()))
                            .At(this);
                }
                else
                {
                    CheckFlows(problems);
                }
            }
        }

        /// <summary>
        /// Find cases that are not handled by an outgoing <see cref="SequenceFlow"/>. Empty sequence flows are ignored.
        /// </summary>
        public List<CaseValue> FindCasesNotCovered()
        {
            // Example: a boolean split with one outgoing flow that carries "true" returns
            // ["false"].
            List<SequenceFlow> outgoingFlows = GetOutgoingSequenceFlows(true, true);
            HashSet<CaseValue> usedCaseValues = outgoingFlows.SelectMany(f => f.CaseValues).ToSet();
            return GenerateCaseValues().Where(v => !usedCaseValues.Contains(v)).ToList();
        }

        /// <summary>
        /// Returns at most one entry. The number of non-error-handler flows is compared with the
        /// number of cases, but which values those flows carry is not checked here.
        /// </summary>
        public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
        {
            List<MissingMicroflowObjectFlow> missingFlows = new List<MissingMicroflowObjectFlow>();

            List<SequenceFlow> outgoingFlows = GetOutgoingSequenceFlows(false, false);
            List<SequenceFlow> errorHandlerOutgoingFlows = outgoingFlows.Where(seqFlow => seqFlow.IsErrorHandler()).ToList();
            List<SequenceFlow> outgoingFlowsWithoutErrorHandler = outgoingFlows.Except(errorHandlerOutgoingFlows).ToList();
            // An unknown condition type gives an empty case set, so an entry is added only when no
            // ordinary outgoing flow exists at all.
            if (ConditionType.Kind == DataTypeKind.Unknown && outgoingFlowsWithoutErrorHandler.Count == 0)
            {
                missingFlows.Add(default(MissingMicroflowObjectFlow));
                return missingFlows;
            }
            // Example: an enumeration with two values has three cases, so two ordinary flows give
            // 3 - 2 = 1 and a missing flow is reported. More flows than cases make this value
            // negative.
            int missingSingleFlows = GenerateCaseValues().Count - outgoingFlowsWithoutErrorHandler.Count;

            if (missingSingleFlows > 0)
            {
                missingFlows.Add(default(MissingMicroflowObjectFlow));
                return missingFlows;  // Error: case value missing
            }

            // This point is reached only when missingSingleFlows is zero or negative. The zero
            // test therefore leaves out splits with more flows than cases, and only an exact match
            // can report a missing error handler.
            if (this.ThrowsCustomError && errorHandlerOutgoingFlows.Count == 0 && missingSingleFlows == 0)
            {
                //Error: Error handler missing
                missingFlows.Add(new MissingMicroflowObjectFlow(this.ErrorHandlingType));
            }
            return missingFlows;
        }

        /// <summary>
        /// Adds one CE0079 error for each uncovered case value. Then, if custom error handling is
        /// set, it requires at least one outgoing error handler flow.
        /// </summary>
        private void CheckFlows(IProblems problems)
        {
            // Validate that we have all case values available
            List<CaseValue> casesNotCovered = FindCasesNotCovered();

            if (casesNotCovered.Any())
            {
                foreach (CaseValue v in casesNotCovered)
                {
                    problems.AddError(ProblemDescriptions.CE0079___CONDITION_VALUE_SHOULD_BE_CONFIGURED_IN_PROPERTIES_FOR_OUTGOING_FLOW(v.ToString()))
                            .At(this);
                }
            }

            if (ThrowsCustomError)
            {
                // There must be one outgoing flow with error handler sequence flow
                if (!GetOutgoingSequenceFlows(false, false).Any(seqFlow => seqFlow.IsErrorHandler()))
                {
                    problems.AddError(ProblemDescriptions.CE0011__IF_CUSTOM_ERROR_HANDLING_ENABLED_THERE_MUST_BE_OUTGOING_SEQUENCE_FLOW_SET_AS_ERROR_HANDLER)
                            .At(this);
                }
            }
        }

        /// <summary>
        /// The condition's variables come first, followed by the variables used by breakpoints on
        /// this split.
        /// </summary>
        public IEnumerable<Pointer<String>> Variables
        {
            get { return SplitCondition.Variables.Concat(breakpointManager.Value.GetVariables(this)); }
        }

        /// <summary>
        /// True only for Custom and CustomWithoutRollBack. These are the types that need an
        /// outgoing error handler flow.
        /// </summary>
        public bool ThrowsCustomError
        {
            get
            {
                switch (ErrorHandlingType)
                {
                    case ErrorHandlingType.Custom:
                    case ErrorHandlingType.CustomWithoutRollBack:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public ErrorHandlingType DefaultErrorHandlingType
        {
            get
            {
                return this.GetDefaultErrorHandlingType();
            }
        }

        /// <summary>
        /// Inside a nanoflow only Abort is allowed; in a microflow, Rollback, Custom and
        /// CustomWithoutRollBack are. A new list is built on each call.
        /// </summary>
        public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes() =>
            IsInsideNanoflow
                ? new List<ErrorHandlingType>
                {
                    ErrorHandlingType.Abort
                }
                : new List<ErrorHandlingType>
                {
                    ErrorHandlingType.Rollback,
                    ErrorHandlingType.Custom,
                    ErrorHandlingType.CustomWithoutRollBack
                };

        [Browsable(false)]
        public override bool IsResizable
        {
            get { return true; }
        }

        /// <summary>
        /// Starts with an empty expression condition, an empty caption and documentation, Rollback
        /// error handling, and a 90 by 60 size set through the undo manager.
        /// </summary>
        public ExclusiveSplit(IMicroflowObjectCollection container, Location relativeMiddlePoint)
                : base(container, relativeMiddlePoint)
        {
            _splitCondition = new UndoAware<SplitCondition>(this, new ExpressionSplitCondition(this), false);
            _caption = new UndoAware<string>(this, DEFAULT_CAPTION, false);
            _errorHandlingType = new UndoAware<ErrorHandlingType>(this, DEFAULT_ERROR_HANDLING_TYPE, false);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
            UndoManager.JustDo(this, () =>
            {
                Dimensions size = new Dimensions(DEFAULT_WIDTH, DEFAULT_HEIGHT);
                SizeStorage = size;
                return size;
            });
        }

        [UsedImplicitly]
        private ExclusiveSplit(IMicroflowObjectCollection container)
            : this(container, Location.Empty) {}

        [ModelProperty("SplitCondition", RetentionType.Storage, SdkName = "splitCondition")]
        public SplitCondition SplitCondition
        {
            get { return _splitCondition.Value; }
            set
            {
                // A null condition is refused, so SplitCondition and ConditionType never return
                // null through this setter.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _splitCondition.Value = value;
                // Reattaches the condition to this split, so its type and expression context
                // resolve against this split.
                value.Container = this;
            }
        }

        [ModelProperty("Caption", RetentionType.Storage, SdkName = "caption")]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelProperty("ErrorHandlingType", RetentionType.Storage, SdkName = "errorHandlingType")]
        public ErrorHandlingType ErrorHandlingType
        {
            get { return _errorHandlingType.Value; }
            set { _errorHandlingType.Value = value; }
        }

        [ModelProperty("Documentation", RetentionType.Documentation, SdkName = "documentation")]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }
        
        /// <summary>
        /// Returns the same help page name as ExpressionSplitCondition.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "decisions";
        }

    }
}
