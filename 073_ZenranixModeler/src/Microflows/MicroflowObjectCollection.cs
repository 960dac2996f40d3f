/*
 * Holds the objects placed in a microflow, or inside a loop, in drawing order. Nested loops own
 * their own collections, so finding, flattening, rectangle selection, drawing and traversal all
 * recurse through LoopedActivity.MicroflowObjectCollectionStorage. Most changes run inside
 * UndoManager.Do. Adding sets the object's container, sets its position, appends it and runs
 * post-insert handling. Dropping first renames variables to names unique in the microflow, then
 * adds the object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
  [ModelClass("Microflows", "MicroflowObjectCollection")]
  class MicroflowObjectCollection : DocumentObject<IMicroflowOrLoop>, IMicroflowObjectCollectionInternal, IDragDropTarget
  {
    private readonly UndoAwareList<IMicroflowObject> objects;

    public MicroflowObjectCollection(IMicroflowOrLoop container) : base(container)
    {
      this.objects = new UndoAwareList<IMicroflowObject>(this, true);
    }

    /// <summary>
    /// Exposes the same list to the model store under "Objects", so undo tracking and storage share
    /// one instance.
    /// </summary>
    [ModelProperty("Objects", RetentionType.Internal, Mergeable = true)]
    private UndoAwareList<IMicroflowObject> DbObjects
    {
      get { return objects; }
    }

    /// <summary>
    /// Returns a new list, so callers can loop over it while the collection changes.
    /// </summary>
    public IReadOnlyCollection<IMicroflowObject> Objects
    {
      get { return objects.ToList(); }
    }

    public MicroflowBase GetMicroflow()
    {
      return Container.GetMicroflow();
    }

    internal void AddObjectAndFlow(MicroflowObject flowObj, Flow flow, Point location)
    {
      // The origin is read before the undo block, and the connection index on the new object is
      // computed from it.
      var origin = flow.Origin;
      UndoManager.Do(this, "add " + flow.Type() + " and " + flowObj.Type(), 
        delegate
        {
          var rect = Util.GetRectangle(location, flowObj.DefaultSize);
          // The object must already be placed, giving its rectangle, before the flow's destination
          // and connection point are set.
          AddMicroflowObject(flowObj, rect);
          flow.SetDestination(flowObj, MicroflowObject.ComputeConnectionIndex(origin, flow.OriginConnectionIndex, flowObj, rect));
          flow.ResetBezierVectors(true, true);
          GetMicroflow().AddFlow(flow);
          // Case values are fixed only for sequence flows.
          if (flow is SequenceFlow)
            ((SequenceFlow)flow).FixCaseValues();
        });
    }

    /// <summary>
    /// Overloads differ only in position. A rectangle is reduced to its middle point, a point is
    /// used as given, and the third overload keeps whatever position the object has.
    /// </summary>
    public void AddMicroflowObject(IMicroflowObject flowObj, Rectangle rect)
    {
      UndoManager.Do(GetDocument(), "add " + flowObj.Type(), 
        delegate
        {
          flowObj.Container = this;
          flowObj.SetMiddlePoint(Util.GetMiddlePoint(rect));
          objects.Add(flowObj);
          PostInsertUtils.PostInsert(flowObj);
        });
    }

    public void AddMicroflowObject(IMicroflowObject flowObj, Point location)
    {
      UndoManager.Do(GetDocument(), "add " + flowObj.Type(), 
        delegate
        {
          flowObj.Container = this;
          flowObj.SetMiddlePoint(location);
          objects.Add(flowObj);
          PostInsertUtils.PostInsert(flowObj);
        });
    }

    public void AddMicroflowObject(IMicroflowObject flowObj)
    {
      UndoManager.Do(GetDocument(), "add " + flowObj.Type(), 
        delegate
        {
          flowObj.Container = this;
          objects.Add(flowObj);
          PostInsertUtils.PostInsert(flowObj);
        });
    }

    /// <summary>
    /// Appends only. It makes no undo record, does not set the container and skips post-insert
    /// handling.
    /// </summary>
    internal void UnsafeAdd(IMicroflowObject flowObj)
    {
      objects.Add(flowObj);
    }

    private void MoveToFront(MicroflowObject flowObj, Point middlePoint)
    {
      UndoManager.Do(GetDocument(), "move " + flowObj.Type(), 
        delegate
        {
          // Moving to the last index makes Draw paint the object last, over its neighbours.
          objects.MoveToIndex(flowObj, objects.Count - 1);
          flowObj.SetMiddlePoint(middlePoint);
        });
    }

    public void MoveToFront(MicroflowObject obj, Rectangle rect)
    {
      MoveToFront(obj, Util.GetMiddlePoint(rect));
    }

    public void RemoveMicroflowObject(IMicroflowObject flowObj)
    {
      UndoManager.Do(this, "delete " + flowObj.TypeAndName(), 
        () => objects.Remove(flowObj));
    }

    /// <summary>
    /// Every flow touching the object is removed from its own container before the object itself,
    /// all in one undo step.
    /// </summary>
    public void RemoveIncludingFlows(MicroflowObject flowObj)
    {
      UndoManager.Do(this, "delete " + flowObj.TypeAndName(), 
        delegate
        {
          foreach (Flow obj2 in flowObj.GetInvolvingFlows())
          {
            obj2.Container.RemoveFlow(obj2);
          }
          objects.Remove(flowObj);
        });
    }

    /// <summary>
    /// Descends into the first loop containing the point, skipping the object being dragged so it
    /// cannot land inside itself. Returns this collection when no loop matches.
    /// </summary>
    internal MicroflowObjectCollection FindCollectionAt(Point location, IMicroflowObject dragObj)
    {
      foreach (IMicroflowObject obj2 in Objects)
      {
        if ((((obj2 is LoopedActivity) && (obj2 != dragObj)) && obj2.Contains(location)))
        {
          return ((LoopedActivity)obj2).MicroflowObjectCollectionStorage.FindCollectionAt(location, dragObj);
        }
      }
      return this;
    }

    /// <summary>
    /// Flattens all nesting. Contents of loops are always included. The loops themselves are
    /// included only when includeContainers is true.
    /// </summary>
    internal List<IMicroflowObject> GetAllMicroflowObjects(bool includeContainers)
    {
      var result = new List<IMicroflowObject>();
      GetAllMicroflowObjects(result, includeContainers);
      return result;
    }

    private void GetAllMicroflowObjects(IList<IMicroflowObject> result, bool includeContainers)
    {
      foreach (IMicroflowObject obj2 in Objects)
      {
        LoopedActivity container = obj2 as LoopedActivity;
        if (container != null)
        {
          if (includeContainers)
            result.Add(container);
          container.MicroflowObjectCollectionStorage.GetAllMicroflowObjects(result, includeContainers);
        }
        else
        {
          result.Add(obj2);
        }
      }
    }

    public List<IMicroflowObject> GetObjectsInsideRectangle(Rectangle rect)
    {
      var result = new List<IMicroflowObject>();
      GetObjectsInsideRectangle(result, rect);
      return result;
    }

    /// <summary>
    /// An object wholly inside rect is added, but its nested contents are not added separately.
    /// Only a loop that is not fully enclosed is searched for enclosed children.
    /// </summary>
    private void GetObjectsInsideRectangle(IList<IMicroflowObject> result, Rectangle rect)
    {
      foreach (IMicroflowObject obj2 in Objects)
      {
        if (rect.Contains(obj2.GetRectangle()))
        {
          result.Add(obj2);
        }
        else if (obj2 is LoopedActivity)
        {
          ((LoopedActivity)obj2).MicroflowObjectCollectionStorage.GetObjectsInsideRectangle(result, rect);
        }
      }
    }

    internal void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
    {
      foreach (IMicroflowObject obj2 in Objects)
      {
        obj2.Draw(g, offset, highlightInfo);
        // Recommendation counts are painted at the problem anchor. The returned size moves the
        // problem counts up and to the left, so the two badges do not overlap.
        Size size = RecommendationHighlight.PaintRecommendationCounts(g, obj2, obj2.GetProblemAnchor(), true, MicroflowObject.CaptionFont);
        Point point = obj2.GetProblemAnchor();
        point -= size;
        ProblemHighlight.PaintProblemCounts(g, obj2, point, true, MicroflowObject.CaptionFont);
      }
    }

    /// <summary>
    /// Visits objects depth-first: each object, then the contents of a loop, then, when
    /// stepIntoCallCode is given, the contents of a called microflow.
    /// </summary>
    internal void ForeachObjectDo([CanBeNull] Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows)
    {
      foreach (IMicroflowObject obj2 in objects)
      {
        code(obj2);
        LoopForEachObjectDo(stepIntoCallCode, code, visitedMicroflows, obj2);
        MicroflowCallForEachObjectDo(stepIntoCallCode, code, visitedMicroflows, obj2);
      }
    }

    private static void LoopForEachObjectDo(Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows, IMicroflowObject obj)
    {
      var loop = obj as LoopedActivity;
      if (loop != null)
      {
        loop.MicroflowObjectCollectionStorage.ForeachObjectDo(stepIntoCallCode, code, visitedMicroflows);
      }
    }

    private static void MicroflowCallForEachObjectDo(Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows, IMicroflowObject obj)
    {
      var callAction = (obj as ActionActivity)
        .Apply(a => a.Action as MicroflowCallAction);

      if (callAction == null || stepIntoCallCode == null)
        return;

      // A call with no microflow set, or an id that does not resolve, gives null and is skipped.
      var microflow = (Microflow)callAction.MicroflowCall.MicroflowId.Apply(id => id.Resolve(callAction));
      // The callee's objects are visited only if it is not in visitedMicroflows. stepIntoCallCode
      // is still invoked for every resolved callee, after its contents.
      if (microflow != null && !visitedMicroflows.Contains(microflow))
      {
        microflow.ForeachObjectDo(stepIntoCallCode, code, visitedMicroflows);
      }
      if (microflow != null)
      {
        stepIntoCallCode(microflow);
      }
    }

    public Result Accepts(object obj)
    {
      return Result.Conditional(obj is MicroflowObject, "Only microflow objects are allowed here.");
    }

    public void Drop(object obj, Point location)
    {
      var flowObj = (MicroflowObject)obj;
      // Renaming runs through JustDo before the undoable add below.
      UndoManager.JustDo(flowObj, delegate
        {
          flowObj.Container = this;
          var allVariableDefinitions = new List<VariableDefinition>();

          VariableDefinition def = VariableSourceUtil.GetVariableDefinition(flowObj);
          if (def != null)
            allVariableDefinitions.Add(def);

          var loop = flowObj as LoopedActivity;
          if (loop != null)
          {
            // Passing true includes nested loops too, so variables defined anywhere in the dropped
            // subtree are renamed.
            var containedObjects = loop.MicroflowObjectCollectionStorage.GetAllMicroflowObjects(true);
            foreach (IMicroflowObject containedObj in containedObjects)
            {
              def = VariableSourceUtil.GetVariableDefinition(containedObj);
              if (def != null)
              {
                allVariableDefinitions.Add(def);
              }
            }
          }

          foreach (VariableDefinition definitionInSubtree in allVariableDefinitions)
          {
            // Each name is made unique within the whole microflow, not just this collection.
            definitionInSubtree.Name = this.GetMicroflow().GetUniqueVariableName(definitionInSubtree.Name);
          }
        }
        );
      AddMicroflowObject(flowObj, Util.GetRectangle(location, flowObj.Size));
    }

    public void Clear()
    {
      // Clears only this collection's list as one undo step. Flows are left untouched.
      UndoManager.Do(this, "clear objects",
        () => objects.Clear());
    }
  }
}
