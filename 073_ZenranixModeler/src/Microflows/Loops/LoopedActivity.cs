/*
 * Defines a resizable container activity in a microflow. It owns its own collection of microflow
 * objects and a LoopSource, which is an IterableList by default. Drawing, drag-and-drop and
 * validation are passed down to that inner collection and to the source. Flow rules allow at most
 * one incoming and one outgoing sequence flow, and both must stay in the same container as the
 * loop. All model properties are undo-aware, and the setters of the collection and the source
 * reset the child's Container so ownership stays consistent. The allowed error handling depends on
 * whether the owning document is a Nanoflow.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows.Loops
{
  [ModelClass("Microflows", "LoopedActivity", SdkName = "Microflows$LoopedActivity")]
  [UIName("Loop")]
  public sealed class LoopedActivity : Activity, IMaybeVariableSource, IUseVariables, IPostprocess, IMicroflowOrLoop, IDragDropTarget, ICanThrowError, ICopyable, IDocumentedObject, IHasUsages, IHasTasks, IPostInsert
  {
    private static readonly Color loopOutlineColor = Color.FromArgb(130, 202, 222);
    /// <summary>
    /// An alpha of 230 makes the fill slightly translucent.
    /// </summary>
    private static readonly Color loopFillColor = Color.FromArgb(230, 250, 253, 254);
    private static readonly Size DEFAULT_SIZE = new Size(300, 200);

    public const ErrorHandlingType DEFAULT_ERROR_HANDLING_TYPE = ErrorHandlingType.Rollback;
    public const string DEFAULT_DOCUMENTATION = "";

    private readonly UndoAware<MicroflowObjectCollection> _objectCollection;
    private readonly UndoAware<ErrorHandlingType> _errorHandlingType;
    private readonly UndoAware<string> _documentation;
    private readonly UndoAware<LoopSource> _loopSource;

    public LoopedActivity(IMicroflowObjectCollection container, Location relativeMiddlePoint)
      : base(container, relativeMiddlePoint, DEFAULT_SIZE)
    {
      // Each new loop starts with an empty inner collection and an IterableList source, both owned
      // by this loop.
      _objectCollection = new UndoAware<MicroflowObjectCollection>(this, new MicroflowObjectCollection(this));
      _errorHandlingType = new UndoAware<ErrorHandlingType>(this, DEFAULT_ERROR_HANDLING_TYPE);
      _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
      _loopSource = new UndoAware<LoopSource>(this, new IterableList(this));
    }

    [UsedImplicitly]
    private LoopedActivity(IMicroflowObjectCollection container)
      : this(container, Location.Empty)
    {
    }

    internal MicroflowObjectCollection MicroflowObjectCollectionStorage
    {
      get { return ObjectCollectionStorage; }
    }

    /// <summary>
    /// The container is cast to MicroflowObjectCollection, so any other container type fails with
    /// an InvalidCastException.
    /// </summary>
    [StorageConstructor]
    public static IStorageObject Construct(IStorageObject container)
    {
      return new LoopedActivity((MicroflowObjectCollection)container, Location.Empty);
    }

    public IMicroflowObjectCollection ObjectCollection
    {
      get { return ObjectCollectionStorage; }
    }

    [ModelProperty("ObjectCollection", RetentionType.Auto, SdkName = "objectCollection")]
    private MicroflowObjectCollection ObjectCollectionStorage
    {
      get { return _objectCollection.Value; }
      set
      {
        // Null is rejected before assignment, and the new collection is then reparented to this
        // loop.
        if (value == null)
          throw new ArgumentNullException("value");
        _objectCollection.Value = value;
        value.Container = this;
      }
    }

    [ModelProperty("ErrorHandlingType", RetentionType.Auto, SdkName = "errorHandlingType")]
    public ErrorHandlingType ErrorHandlingType
    {
      get { return _errorHandlingType.Value; }
      set { _errorHandlingType.Value = value; }
    }

    [ModelProperty("Documentation", RetentionType.Documents, SdkName = "documentation")]
    public string Documentation
    {
      get { return _documentation.Value; }
      set { _documentation.Value = value; }
    }

    [ModelProperty("LoopSource", RetentionType.Auto, SdkName = "loopSource")]
    public LoopSource LoopSource
    {
      get { return _loopSource.Value; }
      set
      {
        // As with the object collection, null is refused and the new source is made to point back
        // at this loop.
        if (value == null)
          throw new ArgumentNullException("value");

        _loopSource.Value = value;
        value.Container = this;
      }
    }

    /// <summary>
    /// Both properties are declared with RetentionType.Never and are separate from the names stored
    /// on the IterableList.
    /// </summary>
    [ModelProperty("ListVariableName", RetentionType.Never)]
    internal string OldListVariableName { get; set; }

    [ModelProperty("IteratorVariableName", RetentionType.Never)]
    internal string OldIteratorVariableName { get; set; }

    public IEnumerable<IMicroflowObject> Objects
    {
      get { return ObjectCollection.Objects; }
    }

    public override string GetHelpPageName()
    {
      return "loop";
    }

    public override ICustomTypeDescriptor GetCustomProperties()
    {
      return PropertiesControl.GetCustomTypeDescriptor(new LoopedActivityForm(this), this);
    }

    internal override void EditProperties()
    {
      new LoopedActivityForm(this).ShowDialogInTransaction(this, "edit loop");
    }

    /// <summary>
    /// Rules are applied in order: a flow already attached is always kept, a self-loop is refused,
    /// and annotation flows are always allowed. After that, only one incoming sequence flow is
    /// allowed, and it must come from the loop's own container.
    /// </summary>
    public override bool AcceptsIncomingFlow(Flow flow)
    {
      //Only allow to change the flow
      if (GetIncomingFlows().Contains(flow))
        return true;

      //Don't allow to draw a flow from the edge of a container to itself
      if (flow.Origin == this)
        return false;

      if (flow is AnnotationFlow)
        return true;

      var sequenceFlow = flow as SequenceFlow;

      var incomingSequenceFlows = GetIncomingSequenceFlows();
      // With one incoming sequence flow already present, any different sequence flow is refused.
      if (incomingSequenceFlows.Count > 0 && incomingSequenceFlows[0] != sequenceFlow)
        return false;

      // Non-sequence flows and flows whose origin is not yet set pass; otherwise the origin must
      // be a sibling of the loop.
      return sequenceFlow == null || sequenceFlow.Origin == null || sequenceFlow.Origin.Container == Container;
    }

    public override bool AcceptsOutgoingFlow(Flow flow)
    {
      // Annotation flows may end at a loop but never start from one.
      if (flow is AnnotationFlow)
        return false;

      //Don't allow to draw a flow from the edge of a container to itself
      if (flow.Destination == this)
        return false;

      var sequenceFlow = flow as SequenceFlow;
      if (sequenceFlow != null && sequenceFlow.Destination != null && sequenceFlow.Destination.Container != Container)
        return false;

      var outgoingSequenceFlows = GetOutgoingSequenceFlows();
      // Accepted only when no outgoing sequence flow exists yet, or when the single existing one
      // is this same flow.
      return outgoingSequenceFlows.Count == 0 || (outgoingSequenceFlows.Count == 1 && outgoingSequenceFlows[0] == flow);
    }

    public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
    {
      var missingFlows = new List<MissingMicroflowObjectFlow>();

      // With no outgoing sequence flow, one missing flow is reported. Under Continue handling it
      // carries the error handling type.
      if (GetOutgoingSequenceFlows(true).Count == 0)
      {
        if (ErrorHandlingType == ErrorHandlingType.Continue)
          missingFlows.Add(new MissingMicroflowObjectFlow(ErrorHandlingType));
        else
          missingFlows.Add(new MissingMicroflowObjectFlow());
      }

      return missingFlows;
    }

    private IEnumerable<IMicroflowObject> GetNextFlowObjects()
    {
      // Start objects are the inner objects with no incoming sequence flow; annotations count here
      // too.
      return Objects.Where(obj => obj.GetIncomingSequenceFlows().Count == 0);
    }

    internal override IEnumerable<MicroflowAction> GetActionsDepthFirstInner(HashSet<IMicroflowObject> visitedObjects)
    {
      // Walks depth-first from every inner start object and then continues with the base walk past
      // the loop. The same visited set is shared by all of these walks.
      return GetNextFlowObjects().SelectMany(start => start.GetActionsDepthFirst(visitedObjects))
        .Concat(base.GetActionsDepthFirstInner(visitedObjects));
    }

    public IEnumerable<Pointer<string>> Variables => LoopSource.Variables;

    public List<Flow> GetInternalFlows()
    {
      List<Flow> internalFlows = new List<Flow>();
      // A flow between two inner objects is both outgoing and incoming, so the Contains checks
      // stop it from being added twice.
      foreach (IMicroflowObject internalObject in ObjectCollectionStorage.GetAllMicroflowObjects(true))
      {
        foreach (Flow flow in internalObject.GetOutgoingFlows())
          if (!internalFlows.Contains(flow))
            internalFlows.Add(flow);

        foreach (Flow flow in internalObject.GetIncomingFlows())
          if (!internalFlows.Contains(flow))
            internalFlows.Add(flow);
      }
      return internalFlows;
    }


    void IHasUsages.CollectUsages(AddUsageCallback addUsage)
    {
      var usages = new UsagesInfo(addUsage);
      Breakpoint.CollectUsages(this, usages);
    }

    public override void Check(IProblems problems)
    {
      // Checks run in order: error handling type, loop source, start objects, each inner object,
      // and finally the breakpoint.
      if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
        problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED).At(this);

      LoopSource.Check(problems);

      // Unlike GetNextFlowObjects, annotations are excluded here. Two unconnected activities give
      // one error that points at both.
      Func<IMicroflowObject, bool> isStartObject = obj => obj.GetIncomingSequenceFlows().Count == 0 && !(obj is Annotation);
      var startFlowObjects = Objects.Where(isStartObject).ToList();
      if (startFlowObjects.Count > 1)
        problems.AddError(ProblemDescriptions.CE0102__LOOP_SHOULD_ONLY_HAVE_ONE_START_EVENT).AtMany(startFlowObjects);

      foreach (var flowObject in Objects)
        flowObject.Check(problems);

      Breakpoint.Check(this, problems);
    }

    public void Postprocess()
    {
      Breakpoint.PostprocessCondition(this);
    }

    public void OnPostInsert()
    {
      // Example: a loop with Rollback inserted into a Nanoflow, where only Abort is allowed, is
      // reset to the default handling.
      if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
        ErrorHandlingType = DefaultErrorHandlingType;
    }

    public Result Accepts(object obj)
    {
      return ObjectCollectionStorage.Accepts(obj);
    }

    public void Drop(object obj, Point location)
    {
      ObjectCollectionStorage.Drop(obj, location);
    }

    public bool ThrowsCustomError
    {
      get { return false; }
    }

    public ErrorHandlingType DefaultErrorHandlingType => MicroflowUtil.GetDefaultErrorHandlingType(this);

    public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes()
    {
      var document = GetDocument();
      // Nanoflows allow only Abort; every other document allows Rollback or Continue. Each call
      // builds a new list.
      if (document is Nanoflow)
        return new List<ErrorHandlingType> { ErrorHandlingType.Abort };
      return new List<ErrorHandlingType> { ErrorHandlingType.Rollback, ErrorHandlingType.Continue };
    }

    public bool CanBeCopied()
    {
      return true;
    }

    public ICopyable GetCopy()
    {
      // The copy is built against the current container, with MicroflowObjectCollection passed as
      // the type argument.
      return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
    }

    public void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
    {
      // The click location is snapped to the grid so objects added from the menu land on grid
      // points.
      var gridLocation = Util.SnapToGrid(location);
      RegisterAddMenuTasks(registry, gridLocation);

      registry.RegisterCategory("error", 1);
      registry.RegisterAction("Set error handling...", Result.Success<Action>(() => new SetErrorHandlingForm(this).ShowEtoDialogInTransaction(this, "set error handling")), "error", null, Keys.None, false);

      Breakpoint.RegisterTasks(this, registry);

      registry.RegisterCategory("selectLoop", 3);
      // The "Select loop" action does nothing when invoked.
      registry.RegisterAction("Select loop", Result.Success<Action>(() => { }), "selectLoop", null, Keys.None, false);

      RegisterInsertDetachFlow(registry);

      RegisterExtractFlowRefactoring(registry, tabbedEditor);
    }

    private void RegisterAddMenuTasks(TaskRegistry registry, Point gridLocation)
    {
      registry.RegisterCategory("add", 0);
      var menu = registry.RegisterMenu("add", "Add", null);

      // Inside a loop the menu offers Continue and Break events, activities, decisions, merges,
      // nested loops and annotations, grouped by category weight.
      menu.RegisterCategory("event", 0);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "event", typeof(ContinueEvent), "Continue event", MicroflowBase.continueIcon);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "event", typeof(BreakEvent), "Break event", MicroflowBase.breakIcon);

      menu.RegisterCategory("activity", 0.5f);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "activity", typeof(ActionActivity), "Activity", MicroflowBase.activityIcon);

      menu.RegisterCategory("decisions", 1);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "decisions", typeof(ExclusiveSplit), "Decision", MicroflowBase.gatewayIcon);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "decisions", typeof(ExclusiveMerge), "Merge", MicroflowBase.gatewayMergeIcon);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "decisions", typeof(InheritanceSplit), "Object type decision", MicroflowBase.gatewayInheritanceIcon);

      menu.RegisterCategory("loop", 2);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "loop", typeof(LoopedActivity), "Loop", MicroflowBase.loopIcon);

      menu.RegisterCategory("misc", 3);
      MicroflowUtil.RegisterAction(this, menu, gridLocation, "misc", typeof(Annotation), "Annotation", MicroflowBase.annotationIcon);
    }

    public VariableDefinition Variable
    {
      get
      {
        // Only an IterableList source provides a variable. The returned pointer writes straight
        // back into its VariableName.
        var iterableList = LoopSource as IterableList;
        if (iterableList == null)
          return null;

        return VariableDefinition.New(
          PointerUtil.New(
            () => iterableList.VariableName,
            (v) => { iterableList.VariableName = v; }), 
          iterableList.VariableDataType);
      }
    }

    internal override Size DefaultSize
    {
      get { return DEFAULT_SIZE; }
    }

    protected override Size MinimumSize
    {
      get { return new Size(50, 50); }
    }

    [Browsable(false)]
    Point IMicroflowOrLoop.Location
    {
      get { return GetRectangle().Location; }
    }

    /// <summary>
    /// The outline is drawn first so inner objects paint over the fill. The source badge is a 30×30
    /// box inset by 20, and the breakpoint sits near the top-right corner.
    /// </summary>
    public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
    {
      var rect = GetRectangle(offset);
      
      DrawOutline(g, rect);
      ObjectCollectionStorage.Draw(g, offset, highlightInfo);
      LoopSource.Draw(g, new Rectangle(rect.X + 20, rect.Y + 20, 30, 30), highlightInfo);
      Breakpoint.DrawBreakpointImage(this, g, rect.Right - 10, rect.Top - 6);
    }

    private void DrawOutline(Graphics g, Rectangle rect)
    {                
      // This changes the shared CaptionFormat alignment as a side effect of drawing the outline.
      CaptionFormat.Alignment = StringAlignment.Near;
      CaptionFormat.LineAlignment = StringAlignment.Near;

      using (var path = GetPath(rect))
        GraphicsUtil.DrawAndFillPath(g, path, loopOutlineColor, loopFillColor, 2, false);
    }

    internal override void Resize(Rectangle outlineRectangle, DragHandle nearestHandle, bool shiftPressed)
    {
      // The whole resize, including moving the children, runs as one undo step.
      UndoManager.Do(Container, "resize flow object", () =>
      {
        var oldRect = GetRectangle();

        // Example: an old top of 100 and a new top of 80 give 20, which is then added to every
        // child's Y.
        int yLoopDifference = oldRect.Top - outlineRectangle.Top;
        int xLoopDifference = oldRect.Left - outlineRectangle.Left;

        Size = outlineRectangle.Size;
        SetMiddlePoint(Util.GetMiddlePoint(outlineRectangle));

        ContainerInternal.MoveToFront(this, outlineRectangle);
  
        foreach (IMicroflowObject iobject in ObjectCollection.Objects)
        {
          Point middlePoint = iobject.GetMiddlePoint();
          // The vertical shift applies when Shift is held or the TopLeft or TopRight handle is
          // used; the horizontal shift applies when Shift is held or the BottomLeft or TopLeft
          // handle is used.
          if (shiftPressed || nearestHandle == DragHandle.TopLeft || nearestHandle == DragHandle.TopRight)
            iobject.SetMiddlePoint(new Point(middlePoint.X, middlePoint.Y + yLoopDifference));

          middlePoint = iobject.GetMiddlePoint();
          if (shiftPressed || nearestHandle == DragHandle.BottomLeft || nearestHandle == DragHandle.TopLeft)
            iobject.SetMiddlePoint(new Point(middlePoint.X + xLoopDifference, middlePoint.Y));
        }
      });
    }


    private Rectangle GetSelectionRectangle(Size offset, int zoomPercentage)
    {
      // Starts from the loop's top-left corner plus the offset and is sized to the dragger icon,
      // adjusted for zoom.
      var rect = GetRectangle();
      rect.X += offset.Width;
      rect.Y += offset.Height;

      //Correct for zoom percentage
      Image icon = Icons.Dragger_Unscaled;
      rect.Width = Util.AdjustForZoomOut(zoomPercentage, icon.Width);
      rect.Height = Util.AdjustForZoomOut(zoomPercentage, icon.Height);

      return rect;
    }

    internal Rectangle GetSelectionRectangle(int zoomPercentage)
    {
      return GetSelectionRectangle(Size.Empty, zoomPercentage);
    }

    internal override Rectangle GetMinimumRectangle(bool keepMiddlePoint, DragHandle handle)
    {
      var loopActivityRectangle = GetRectangle();

      int bottom = loopActivityRectangle.Bottom, right = loopActivityRectangle.Right, top = loopActivityRectangle.Top, left = loopActivityRectangle.Left;
      // An empty loop falls back to the base minimum; keepMiddlePoint and handle are only used on
      // that path.
      if (!ObjectCollection.Objects.Any())
        return base.GetMinimumRectangle(keepMiddlePoint, handle);

      // Despite the names, bottom holds the smallest top, right the smallest left, top the largest
      // bottom and left the largest right, each seeded from the loop's opposite edge.
      foreach (IMicroflowObject iobject in ObjectCollection.Objects)
      {
        var rect = iobject.GetRectangle();
        bottom = Math.Min(rect.Top, bottom);
        right = Math.Min(rect.Left, right);
        top = Math.Max(rect.Bottom, top);
        left = Math.Max(rect.Right, left);
      }

      // Example: for a loop at (0,0,300,200) with children spanning (50,40)-(100,80) and
      // (120,60)-(200,150), the result is (50,40,150,110).
      return new Rectangle(right, bottom, left - right, top - bottom);
    }
  }
}
