/*
 * Models a loop activity in a microflow diagram. The loop owns a nested object collection forming
 * its body, a loop source that defaults to list iteration, an error handling type and
 * documentation. The flow rules allow at most one incoming and one outgoing sequence flow, each
 * connecting to an object in the same collection as the loop, and annotation flows only as
 * incoming. Check validates the error handling type against the document kind, the loop source, a
 * single start object in the body, and every body object in turn. A shared breakpoint manager
 * contributes variables, usages, checks and postprocessing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Validators;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.References;
using Zenranix.Modeler.Microflows.Validators;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows.Loops
{
[ModelClass("Microflows", "LoopedActivity", SdkName = "Microflows$LoopedActivity")]
[UIName("Loop")]
public sealed class LoopedActivity
    : Activity,
        IMaybeVariableSource,
        IUseVariables,
        IPostprocess,
        IMicroflowOrLoop,
        ICanThrowError,
        ICopyable,
        IDocumentedObject,
        IHasUsages,
        IPostInsert
{
    /// <summary>
    /// Resolved on first use and shared by all loops.
    /// </summary>
    private static readonly Lazy<IBreakpointManager> breakpointManager =
        new Lazy<IBreakpointManager>(ServiceLocator.ObsoleteResolve<IBreakpointManager>);

    public const ErrorHandlingType DEFAULT_ERROR_HANDLING_TYPE = ErrorHandlingType.Rollback;
    public const string DEFAULT_DOCUMENTATION = "";
    private readonly UndoAware<MicroflowObjectCollection> _objectCollection;
    private readonly UndoAware<ErrorHandlingType> _errorHandlingType;
    private readonly UndoAware<string> _documentation;
    private readonly UndoAware<LoopSource> _loopSource;
    internal MicroflowObjectCollection MicroflowObjectCollectionStorage => ObjectCollectionStorage;

    [StorageConstructor]
    public static IStorageObject Construct(IStorageObject container)
    {
        // Storage construction casts the container and places the loop at an empty location; the
        // normal constructor defaults apply.
        return new LoopedActivity((IMicroflowObjectCollection)(MicroflowObjectCollection)container, Location.Empty);
    }

    public IMicroflowObjectCollection ObjectCollection => ObjectCollectionStorage;

    [ModelProperty("ListVariableName", RetentionType.Ignored)]
    internal string OldListVariableName { get; set; }

    [ModelProperty("IteratorVariableName", RetentionType.Ignored)]
    internal string OldIteratorVariableName { get; set; }

    public IEnumerable<IMicroflowObject> Objects => ObjectCollection.Objects;

    /// <summary>
    /// Rules in order: an attached flow is accepted, a self-loop is refused, annotation flows are
    /// accepted, and a second sequence flow is refused. Otherwise the origin must be unset or in
    /// the loop's own collection, so a flow from an object inside the body fails.
    /// </summary>
    public override bool AcceptsIncomingFlow(Flow flow)
    {
        if (GetIncomingFlows().Contains(flow))
            return true;
        if (flow.Origin == this)
            return false;
        if (flow is AnnotationFlow)
            return true;
        var seqFlow = flow as SequenceFlow;
        var incoming = GetIncomingSequenceFlows();
        if (incoming.Count > 0 && incoming[0] != seqFlow)
            return false;
        return seqFlow?.Origin == null || seqFlow.Origin.Container == Container;
    }

    /// <summary>
    /// Annotation flows never leave a loop; at most one outgoing sequence flow is kept, and a flow
    /// already attached counts as that one.
    /// </summary>
    public override bool AcceptsOutgoingFlow(Flow flow)
    {
        if (flow is AnnotationFlow)
            return false;
        if (flow.Destination == this)
            return false;
        var seqFlow = flow as SequenceFlow;
        if (seqFlow?.Destination != null && seqFlow.Destination.Container != Container)
            return false;
        var outgoing = GetOutgoingSequenceFlows(false, false);
        return outgoing.Count == 0 || (outgoing.Count == 1 && outgoing[0] == flow);
    }

    /// <summary>
    /// With no outgoing sequence flow, one missing-flow entry is reported: tagged Continue when
    /// that is the error handling type, otherwise a default value.
    /// </summary>
    public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
    {
        var missingFlows = new List<MissingMicroflowObjectFlow>();
        if (GetOutgoingSequenceFlows(true, false).Count == 0)
        {
            if (ErrorHandlingType == ErrorHandlingType.Continue)
                missingFlows.Add(new MissingMicroflowObjectFlow(ErrorHandlingType));
            else
                missingFlows.Add(default);
        }

        return missingFlows;
    }

    /// <summary>
    /// Body objects with no incoming sequence flow count as starting points.
    /// </summary>
    private IEnumerable<IMicroflowObject> GetNextFlowObjects()
    {
        return Objects.Where(obj => obj.GetIncomingSequenceFlows().Count == 0);
    }

    /// <summary>
    /// Body actions come first, walked from each starting object, and then the base traversal
    /// continues; visitedObjects is shared so no object is visited twice.
    /// </summary>
    internal override IEnumerable<MicroflowAction> GetActionsDepthFirstInner(HashSet<IMicroflowObject> visitedObjects)
    {
        return GetNextFlowObjects().SelectMany(start => start.GetActionsDepthFirst(visitedObjects))
            .Concat(base.GetActionsDepthFirstInner(visitedObjects));
    }

    public IEnumerable<Pointer<string>> Variables => LoopSource.Variables.Concat(breakpointManager.Value.GetVariables(this));

    /// <summary>
    /// A flow between two body objects appears as both outgoing and incoming, so duplicates are
    /// dropped.
    /// </summary>
    public List<Flow> GetInternalFlows()
    {
        var flows = new List<Flow>();
        foreach (var loopedChildObject in ObjectCollectionStorage.GetAllMicroflowObjects(true))
        {
            foreach (var output in loopedChildObject.GetOutgoingFlows())
            {
                if (!flows.Contains(output))
                    flows.Add(output);
            }

            foreach (var input in loopedChildObject.GetIncomingFlows())
            {
                if (!flows.Contains(input))
                    flows.Add(input);
            }
        }

        return flows;
    }

    void IHasUsages.CollectUsages(AddUsageCallback addUsage)
    {
        breakpointManager.Value.CollectUsages(addUsage, this);
    }

    public override void Check(IProblems problems)
    {
        if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
            problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED).At(this);
        LoopSource.Check(problems);
        // Annotations are ignored here; more than one object without an incoming flow leaves the
        // body with an unclear start, and all of them are marked.
        var objectsWithoutIncomingSequenceFlow = Objects
            .Where(obj => obj.GetIncomingSequenceFlows().Count == 0 && !(obj is Annotation)).ToList();
        if (objectsWithoutIncomingSequenceFlow.Count > 1)
            problems.AddError(ProblemDescriptions.CE0102__LOOP_SHOULD_ONLY_HAVE_ONE_START_EVENT)
                .AtMany(objectsWithoutIncomingSequenceFlow);
        foreach (var obj in Objects)
            obj.Check(problems);

        breakpointManager.Value.Check(this, problems);
    }

    public void Postprocess()
    {
        breakpointManager.Value.Postprocess(this);
    }

    public void OnPostInsert()
    {
        //wait until the rest of the loop is assigned, before setting the error handling type to the default
        if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
            ErrorHandlingType = DefaultErrorHandlingType;
    }

    public bool ThrowsCustomError => false;

    public ErrorHandlingType DefaultErrorHandlingType => this.GetDefaultErrorHandlingType();

    /// <summary>
    /// Nanoflows allow only Abort; any other document allows Rollback or Continue.
    /// </summary>
    public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes()
    {
        if (GetDocument() is Nanoflow)
            return new List<ErrorHandlingType> { ErrorHandlingType.Abort };
        return new List<ErrorHandlingType> { ErrorHandlingType.Rollback, ErrorHandlingType.Continue };
    }

    /// <summary>
    /// With outsideIn each loop is added before its nested loops, otherwise after them. Only loops
    /// placed directly in a body are followed, and this loop itself is never added. Example: for A
    /// containing B containing C, called on A, the result is [B, C] or [C, B].
    /// </summary>
    public void GetAllNestedLoopedActivities(List<LoopedActivity> result, bool outsideIn)
    {
        foreach (var obj in ObjectCollectionStorage.Objects)
        {
            if (obj is LoopedActivity loopedActivity)
            {
                if (outsideIn)
                    result.Add(loopedActivity);
                loopedActivity.GetAllNestedLoopedActivities(result, outsideIn);
                if (!outsideIn)
                    result.Add(loopedActivity);
            }
        }
    }

    public bool CanBeCopied()
    {
        return true;
    }

    public ICopyable GetCopy()
    {
        return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
    }

    /// <summary>
    /// Only an IterableList source defines a loop variable, and the pointer reads and writes that
    /// list's VariableName; any other source yields null.
    /// </summary>
    public VariableDefinition Variable
    {
        get
        {
            var loopSource = LoopSource;
            VariableDefinition result = null;
            if (loopSource is IterableList iterableList)
            {
                result = VariableDefinition.New(
                    PointerUtil.New(() => iterableList.VariableName, v => iterableList.VariableName = v),
                    iterableList.VariableDataType);
            }
            return result;
        }
    }

    [ModelProperty("ObjectCollection", RetentionType.Ephemeral, SdkName = "objectCollection")]
    private MicroflowObjectCollection ObjectCollectionStorage
    {
        get { return _objectCollection.Value; }
        set
        {
            // Null is refused, and the assigned collection gets this loop as its container.
            if (value == null) throw new ArgumentNullException(nameof(value));

            _objectCollection.Value = value;
            value.Container = this;
        }
    }

    [ModelProperty("ErrorHandlingType", RetentionType.Ephemeral, SdkName = "errorHandlingType")]
    public ErrorHandlingType ErrorHandlingType
    {
        get => _errorHandlingType.Value;
        set => _errorHandlingType.Value = value;
    }

    [ModelProperty("Documentation", RetentionType.Persistent, SdkName = "documentation")]
    public string Documentation
    {
        get => _documentation.Value;
        set => _documentation.Value = value;
    }

    [ModelProperty("LoopSource", RetentionType.Ephemeral, SdkName = "loopSource")]
    public LoopSource LoopSource
    {
        get => _loopSource.Value;
        set
        {
            // Same rule as the object collection: null is refused and the container back-reference
            // is set.
            if (value == null) throw new ArgumentNullException(nameof(value));

            _loopSource.Value = value;
            value.Container = this;
        }
    }

    public LoopedActivity(IMicroflowObjectCollection container, Location relativeMiddlePoint) : base(container,
        relativeMiddlePoint)
    {
        // Defaults: an empty body, Rollback, empty documentation and a list-iteration source.
        _objectCollection = new UndoAware<MicroflowObjectCollection>(this, new MicroflowObjectCollection(this));
        _errorHandlingType = new UndoAware<ErrorHandlingType>(this, ErrorHandlingType.Rollback);
        _documentation = new UndoAware<string>(this, "");
        _loopSource = new UndoAware<LoopSource>(this, new IterableList(this));

        UndoManager.JustDo(this, () =>
        {
            // A new loop gets an initial size of 300 by 200, set through UndoManager.JustDo.
            var defaultDimensions = new Dimensions(300, 200);
            SizeStorage = defaultDimensions;
            return defaultDimensions;
        });
    }

    // Used by the modelSDK
    [UsedImplicitly]
    private LoopedActivity(IMicroflowObjectCollection container) : this(container, Location.Empty)
    {
    }

    public override string GetHelpPageName()
    {
        return "loop";
    }

    [Browsable(false)]
    Location IMicroflowOrLoop.Location => GetBounds().TopLeft;
}
}
