/*
 * A sequence flow between two microflow objects that carries case values for splits, a stored
 * error-handler flag and a conflict marker set from outside. Case-value edits run inside
 * UndoManager.PropDo and are reconciled against the values the origin split can generate. They can
 * also fill in the only remaining value on the single sibling flow that has none, and set an end
 * event's return value. Checking combines base problems, the conflict marker, error-handler status
 * and the per-case problems that the split reports. Inserting an object divides the flow in two:
 * this flow is redirected to the new object, and a new flow joins that object to the old
 * destination.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using MoreLinq.Extensions;


namespace Zenranix.Modeler.Microflows
{
    [SelectableElement]
    [ModelClass("Microflows", "SequenceFlow", SdkName = "Microflows$SequenceFlow")]
    public sealed class SequenceFlow : Flow, IHasUsages
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Known bug; The checker is not able to find out the object must be disposed when returning from a chain of constructors")]
        public SequenceFlow([NotNull] MicroflowBase container, [NotNull] IMicroflowObject origin, [NotNull] IMicroflowObject destination, int originConnectionIndex, int destinationConnectionIndex, FlowLineType? overrideFlowLineType = null)
            : this(container, origin, destination, originConnectionIndex, destinationConnectionIndex)
        {
            // An explicit line type wins over the container's default. Only Orthogonal gives an
            // OrthogonalPath; every other value gives a BezierCurve.
            this.Line = (overrideFlowLineType ?? container.DefaultSequenceFlowLineType) == FlowLineType.Orthogonal ? new OrthogonalPath(this) : (Line) new BezierCurve(this);
        }

        /// <summary>
        /// Sets this as error handler
        /// also resets all other sequence flows originating from the same activity to be a normal (non-error) handler
        /// because only one outgoing error flow is allowed
        /// </summary>
        public void SetAsErrorHandler()
        {
            // Only the stored flag is set here. IsErrorHandler still returns false unless the
            // origin throws a custom error.
            IsErrorHandlerStorage = true;

            // Make sure this is the only error handler
            foreach (var otherFlow in Origin.GetOutgoingSequenceFlows(false, false))
            {
                if (otherFlow != this)
                {
                    // The siblings come from the origin's outgoing sequence flows, so this flow
                    // ends up as the only flagged one among them.
                    otherFlow.UnsetAsErrorHandler();
                }
            }
        }

        internal void UnsetAsErrorHandler()
        {
            IsErrorHandlerStorage = false;
        }

        public bool IsErrorHandler()
        {
            // When constructing a microflow object, this flow may be an error handler
            // even if the Origin has no handlers yet (constructor overload takes isErrorHandler param)
            if (IsErrorHandlerStorage)
            {
                // For example, a flagged flow whose origin is not an ICanThrowError reports false,
                // while its stored flag stays true until something clears it.
                ICanThrowError canThrowError = Origin as ICanThrowError;
                return canThrowError != null && canThrowError.ThrowsCustomError;
            }
            else
            {
                return false;
            }
        }

        [ModelProperty("NewCaseValue", RetentionType.ReadOnly)]
        public CaseValue OldCaseValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceFlow"/> class.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Known bug; The checker is not able to find out the object must be disposed when returning from a chain of constructors")]
        private SequenceFlow(MicroflowBase container)
            : this(container, DUMMY_ORIGIN, DUMMY_DESTINATION, 0, 0)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceFlow"/> class.
        /// </summary>
        private SequenceFlow(MicroflowBase container, [NotNull] IMicroflowObject origin,
            [NotNull] IMicroflowObject destination, int originConnectionIndex, int destinationConnectionIndex)
            : base(container, origin, destination, originConnectionIndex, destinationConnectionIndex)
        {
            // The parameterless path passes DUMMY_ORIGIN and DUMMY_DESTINATION so that it gets
            // past these checks.
            if (origin == null) throw new ArgumentNullException("origin");
            if (destination == null) throw new ArgumentNullException("destination");
            caseValues = new UndoAwareList<CaseValue>(this);
            // The error-handler flag starts as DEFAULT_IS_ERROR_HANDLER, which is false.
            _isErrorHandler = new UndoAware<bool>(this, false, DEFAULT_IS_ERROR_HANDLER);
        }

        #region Case Values

        /// <summary>
        /// Case values owned by this flow; AddCaseValue sets each value's Container to this flow.
        /// </summary>
        private readonly UndoAwareList<CaseValue> caseValues;

        [ModelProperty("CaseValues", RetentionType.EmbeddedReadonly, SdkName = "caseValues")]
        public IList<CaseValue> CaseValues
        {
            get { return caseValues; }
        }

        public void SetCaseValue(CaseValue newCaseValue)
        {
            // Replaces every value with a single one as one "case value" step. The duplicate check
            // in AddCaseValue can't skip it, because the list has just been emptied.
            UndoManager.PropDo(this, "case value", () =>
            {
                CaseValues.Clear();
                AddCaseValue(newCaseValue);
            });
        }

        public void SetCaseValueAndSync(CaseValue newCaseValue)
        {
            // Same as SetCaseValue, but it then lets a sibling flow that has no value take the
            // last one the split has left.
            UndoManager.PropDo(this, "case value", () =>
            {
                CaseValues.Clear();
                AddCaseValue(newCaseValue);
                SetRemainingCaseValueIfUnique();
            });
        }

        public void AddCaseValueAndReconcile(CaseValue caseValue)
        {
            // The order matters. The value is added first, then any values the origin can't
            // generate are dropped, which may include the one just added. Next the single leftover
            // value goes to the one unlabelled flow, and last a return value may be put on an end
            // event.
            UndoManager.PropDo(this, "case value", () =>
            {
                AddCaseValue(caseValue);
                RemoveInvalidCaseValues();
                SetRemainingCaseValueIfUnique();
                SetMicroflowReturnValueIfApplicable(caseValue);
            });
        }

        public void AddCaseValue(CaseValue caseValue)
        {
            // Contains uses CaseValue equality, so for enumeration cases a different object with
            // the same Value counts as a duplicate and is silently ignored.
            if (CaseValues.Contains(caseValue))
            {
                return;
            }

            UndoManager.PropDo(this, "case value", () =>
            {
                // Ownership passes to this flow before the value enters the list.
                caseValue.Container = this;
                CaseValues.Add(caseValue);
            });
        }

        public void RemoveCaseValue(CaseValue caseValue)
        {
            UndoManager.Do(this, "remove case value", () =>
            {
                CaseValues.Remove(caseValue);
            });
        }

        public void ToggleCaseValue(CaseValue caseValue)
        {
            // Turning a value on goes through the full reconcile path, so a toggle can also prune
            // invalid values and set an end event's return value.
            if (CaseValues.Contains(caseValue))
            {
                RemoveCaseValue(caseValue);
                return;
            }

            this.AddCaseValueAndReconcile(caseValue);
        }

        /// <summary>
        /// Example: a split generates A, B and C, and its outgoing flows carry A, B and nothing. C
        /// is the only value left and exactly one flow has none, so C is added to that flow, which
        /// need not be this one. With two unlabelled flows, or two values left, nothing changes. An
        /// origin that is not a split does nothing.
        /// </summary>
        public void SetRemainingCaseValueIfUnique()
        {
            var split = Origin as ISplit;
            if (split == null)
            {
                return;
            }

            var allCaseValues = split.GenerateCaseValues();
            var outgoingFlows = EnumerableUtil.ToSet(split.GetOutgoingSequenceFlows(true));
            var caseValuesOnOtherFlows = from flow in outgoingFlows
                    from caseValue in flow.CaseValues
                    select caseValue;
            // Except compares through CaseValue equality, so an enumeration case on a flow removes
            // the generated case that has the same text.
            var remainingCaseValues = EnumerableUtil.ToSet(allCaseValues.Except(caseValuesOnOtherFlows));

            var flowsWithoutCaseValue = EnumerableUtil.ToSet(from flow in outgoingFlows
                where flow.CaseValues.Count == 0
                select flow);

            if (flowsWithoutCaseValue.Count != 1)
            {
                return;
            }

            var flowWithoutCaseValue = flowsWithoutCaseValue.First();

            if (remainingCaseValues.Count == 1)
            {
                flowWithoutCaseValue.AddCaseValue(remainingCaseValues.First());
            }
        }

        private void RemoveInvalidCaseValues()
        {
            var split = Origin as ISplit;
            if (split == null)
            {
                // Without a split as origin no case value is valid, so all of them are removed.
                CaseValues.Clear();
                return;
            }

            var allowedCaseValues = split.GenerateCaseValues();

            // The invalid values are first copied into a set, so the list isn't changed while
            // Where is still reading it.
            EnumerableUtil.ToSet(CaseValues.Where(caseValue => !allowedCaseValues.Contains(caseValue)))
                .ForEach(caseValue => CaseValues.Remove(caseValue));
        }

        private void SetMicroflowReturnValueIfApplicable(CaseValue caseValue)
        {
            // This only applies to an enumeration case on a flow that goes from an exclusive split
            // straight into an end event. A return value that already exists is never overwritten.
            UndoManager.PropDo(this, "case value", () =>
            {
                EnumerationCase enumerationCase = caseValue as EnumerationCase;
                if (enumerationCase == null)
                {
                    return;
                }

                EndEvent endEvent = Origin is ExclusiveSplit ? Destination as EndEvent : null;
                if (endEvent == null)
                {
                    return;
                }

                if (endEvent.ReturnValue != null)
                {
                    return;
                }

                DataType type = this.Container.ReturnType;
                // A boolean return type uses the case text directly, for example true. An
                // enumeration return type uses the expression string of the value with the same
                // name. If the enumeration can't be resolved or has no such value, nothing is set.
                if (type.Kind == DataTypeKind.Boolean)
                {
                    endEvent.ReturnValue = MicroflowExpression.FromString(enumerationCase.Value);
                }
                else if (type.Kind == DataTypeKind.Enumeration && type.EnumerationId != null)
                {
                    var enumeration = type.EnumerationId.Resolve(this);
                    var value = enumeration?.FindValue(enumerationCase.Value);
                    if (value != null)
                    {
                        endEvent.ReturnValue = MicroflowExpression.FromString(value.ToExpressionString());
                    }
                }
            });
        }

        #endregion

        #region Error handling

        public const bool DEFAULT_IS_ERROR_HANDLER = false;
        /// <summary>
        /// Backing store for the persisted flag; IsErrorHandler adds the check on the origin.
        /// </summary>
        private readonly UndoAware<bool> _isErrorHandler;

        [ModelProperty("IsErrorHandler", RetentionType.EmbeddedReadonly, SdkName = "isErrorHandler")]
        bool IsErrorHandlerStorage
        {
            get { return _isErrorHandler.Value; }
            set { _isErrorHandler.Value = value; }
        }
        #endregion

        #region IHasUsages Members

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            // Only the first case value is looked at, and only for flows that leave an inheritance
            // split; it adds a reference to that case's ValueId.
            var caseValue = CaseValues.FirstOrDefault();
            if (this.Origin is InheritanceSplit)
            {
                var inheritanceCase = caseValue as InheritanceCase;
                if (inheritanceCase != null)
                {
                    addUsage(this, inheritanceCase.ValueId, reference: true);
                }
            }
        }

        #endregion

        public override Option<ProblemDescription> GetFlowProblem()
        {
            // Checks stop at the first problem, in this order: the base flow problem, then a
            // normal flow joining an error flow. After that, a split origin is checked for a
            // missing case value and then for the first case value the split rejects.
            var problem = base.GetFlowProblem();
            if (problem.HasValue)
            {
                return problem;
            }

            if (flowConflict == FlowConflict.NormalFlowToErrorFlow)
            {
                return ProblemDescriptions.CE0710__MAIN_FLOW_CANNOT_JOIN_ERROR_FLOW_OR_END_IN_ERROR_EVENT;
            }

            if (IsErrorHandler())
            {
                // An active error handler reports nothing more, so it needs no case value.
                return Option.None;
            }

            var split = Origin as ISplit;
            if (split != null)
            {
                if (caseValues.Count == 0)
                {
                    // The message names the split's condition type.
                    return ProblemDescriptions.CE0773__VALUE_MUST_BE_OF_TYPE(split.ConditionType.ToString());
                }

                foreach (var caseValue in CaseValues)
                {
                    var caseValueProblem = split.GetCaseValueProblem(caseValue);
                    if (caseValueProblem.HasValue)
                    {
                        return caseValueProblem.Value;
                    }
                }
            }

            return Option.None;
        }

        protected override Option<ProblemDescription> GetFlowWarning()
        {
            var warning = base.GetFlowWarning();
            if (warning.HasValue)
            {
                return warning;
            }

            if (flowConflict == FlowConflict.ErrorFlowToNormalFlow)
            {
                // Only a flow marked with the ErrorFlowToNormalFlow conflict gets this warning,
                // and only when the base class reports none.
                return ProblemDescriptions.CE0711__FLOW_ORIGINATING_FROM_ERROR_HANDLER_WITH_ROLLBACK_SHOULD_NOT_RETURN_TO_MAIN_FLOW;
            }

            return Option.None;
        }

        internal void SetConflict(FlowConflict conflict)
        {
            // Set from outside. The check methods only read it, and it stays None until this is
            // called.
            flowConflict = conflict;
        }

        private FlowConflict flowConflict = FlowConflict.None;

        public override void Check(IProblems problems)
        {
            // One flow can report both an error and a warning.
            problems.AddErrorIfHasValue(GetFlowProblem()).At(this);
            var warning = GetFlowWarning();
            if (warning.HasValue)
            {
                problems.AddWarning(warning.Value).At(this);
            }
        }

        public override bool ClosedArrowHead => true;

        public override void SetOrigin(IMicroflowObject newOrigin, int connectionIndex)
        {
            // The whole change, including the flag reset and the case-value cleanup, is one
            // undoable step on the container.
            UndoManager.Do(Container, "change origin of flow", () => SetOriginHelper(newOrigin, connectionIndex));
        }

        private void SetOriginHelper(IMicroflowObject newOrigin, int connectionIndex)
        {
            // Error handler is calculated (always false) when the origin does not have exception handling capabilties, so clean it up.
            // When the user changes the origin to have exception handling capabilties (but before the microflow is checked), we must still keep it false.
            // This is kind of ugly because this class must know which objects have exception handling capabilties, but never mind for now.
            if (newOrigin != Origin)
            {
                IsErrorHandlerStorage = false;
            }

            base.SetOrigin(newOrigin, connectionIndex);
            // These run after the base has changed the origin, so case values are judged against
            // the new origin. If the new origin is not a split, every value is removed.
            SetRemainingCaseValueIfUnique();
            RemoveInvalidCaseValues();
        }

        public MicroflowObject InsertNewMicroflowObject(Type microflowObjectType, Location location)
        {
            // The steps are: align the point to the flow, create the object in the collection
            // found there, then run the insert expansion and divide the flow.
            var alignedLocation = GetAlignedLocation(location);

            var microflowObject = CreateMicroflowObjectInCollectionAtLocation(microflowObjectType, alignedLocation);

            InsertExistingMicroflowObject(microflowObject);

            return microflowObject;
        }

        private MicroflowObject InsertNewMicroflowObjectWithoutExpansion(Type microflowObjectType, Location location)
        {
            // Unlike the public method, the location is not aligned and no expansion runs.
            var microflowObject = CreateMicroflowObjectInCollectionAtLocation(microflowObjectType, location);

            InsertMicroflowObject(microflowObject);
            return microflowObject;
        }


        public T InsertNewMicroflowObject<T>(Location location) where T : MicroflowObject
        {
            return (T)InsertNewMicroflowObject(typeof(T), location);
        }

        public T InsertNewMicroflowObjectWithoutExpansion<T>(Location location) where T : MicroflowObject
        {
            return (T)InsertNewMicroflowObjectWithoutExpansion(typeof(T), location);
        }

        /// <summary>
        /// For use with copy/paste and autoexpansion
        /// Inserts an existing microflow object into this flow by first moving it to an alignedLocation and then inserting it
        /// </summary>
        /// <param name="microflowObject"></param>
        public void InsertExistingMicroflowObject(MicroflowObject microflowObject)
        {
            // Objects created by InsertNewMicroflowObject pass through here as well, so they are
            // aligned a second time from their middle point.
            var alignedLocation = GetAlignedLocation(microflowObject.GetMiddlePoint());

            microflowObject.SetMiddlePoint(alignedLocation);
            InsertSelectionIntoFlowExpansion flowExpansion = new InsertSelectionIntoFlowExpansion();
            flowExpansion.Expand(new List<MicroflowObject>(){ microflowObject }, this, alignedLocation);

            // The flow is divided only after the expansion has run.
            InsertMicroflowObject(microflowObject);
        }

        /// <summary>
        /// Snaps a point onto a flow that runs straight across or down. Example: origin (100, 50),
        /// destination (100, 300) and location (130, 200) give (100, 200). A diagonal flow returns
        /// the location unchanged, and coinciding end points snap both coordinates.
        /// </summary>
        private Location GetAlignedLocation(Location location)
        {
            var originPosition = OriginConnectionPoint;
            var destinationPosition = DestinationConnectionPoint;

            if (originPosition.X == destinationPosition.X)
            {
                location = new Location(originPosition.X, location.Y);
            }

            if (originPosition.Y == destinationPosition.Y)
            {
                location = new Location(location.X, originPosition.Y);
            }
            return location;
        }

        private MicroflowObject CreateMicroflowObjectInCollectionAtLocation(Type microflowObjectType, Location alignedLocation)
        {
            var targetCollection = this.Container.FindCollectionAt(alignedLocation, null);

            // The type must have a constructor that takes a MicroflowObjectCollection and a
            // Location, in that order.
            MicroflowObject microflowObject = (MicroflowObject)microflowObjectType.InvokeConstructor(
                new[] { typeof(MicroflowObjectCollection), typeof(Location) },
                new object[] { targetCollection, alignedLocation });

            // The object is added to the collection found at the aligned point, which may differ
            // from the collection this flow's own objects are in.
            targetCollection.AddMicroflowObject(microflowObject, alignedLocation);

            return microflowObject;
        }
        private void InsertMicroflowObject(MicroflowObject microflowObject)
        {
            // The old destination and its connection index are saved before SetDestination
            // overwrites them, because the new flow needs both.
            var currentDestination = Destination;
            var currentDestinationConnectionIndex = DestinationConnectionIndex;

            this.SetDestination(microflowObject, MicroflowObject.ComputeConnectionIndex(this.Origin,
                this.OriginConnectionIndex, microflowObject));
            // For an orthogonal path this clears the segment positions that were laid out for the
            // old destination.
            this.Line.Reset();

            // Create new flow between inserted object and old destination.
            int connectionIndex = MicroflowObject.ComputeConnectionIndex(currentDestination,
                currentDestinationConnectionIndex, microflowObject);

            // The new flow keeps this flow's LineType and enters the old destination at the same
            // connection index.
            SequenceFlow newFlow = new SequenceFlow(this.Container, microflowObject,
                currentDestination,
                connectionIndex,
                currentDestinationConnectionIndex,
                LineType);

            this.Container.AddFlow(newFlow);
        }

        public override FlowLineType DefaultLineType
        {
            get
            {
                var project = GetProject();
                // Without a project to read the settings from, the flow falls back to Bezier.
                return project == null ? FlowLineType.Bezier : project.Settings.ModelerProjectSettings.DefaultSequenceFlowLineType;
            }
        }

        public void ChangeFlowType(FlowLineType lineType)
        {
            // If the line already has the requested type it is kept, along with its shape. Any
            // other enum value leaves the line unchanged.
            switch (lineType)
            {
                case FlowLineType.Bezier:
                    if (Line is BezierCurve)
                    {
                        return;
                    }
                    Line = new BezierCurve(this);
                    break;
                case FlowLineType.Orthogonal:
                    if (Line is OrthogonalPath)
                    {
                        return;
                    }
                    Line = new OrthogonalPath(this);
                    break;
            }
        }

        public override string GetHelpPageName()
        {
            return "sequence-flow";
        }
    }
}
