/*
 * Walks a graph of document objects from a starting point and calls Process on each object that
 * ShouldProcess accepts. Roots wait in a queue and are taken breadth-first, each at most once per
 * visitor instance. Inside a root, Process recurses depth-first into the immediate child objects
 * found by the type walk. Subclasses add roots through EnqueueRoot, and each visit carries a Trace
 * of the objects that led to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.CrossCuttingConcerns;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Visitors
{
  public abstract class ObjectVisitor
  {
    private bool running;

    private readonly Queue<Tuple<IDocumentObject, Trace>> queue = new Queue<Tuple<IDocumentObject, Trace>>();

    private readonly ISet<IDocumentObject> visitedObjects = new HashSet<IDocumentObject>();
    private readonly TypeWalk typeWalk = new TypeWalk(t => typeof (IDocumentObject).IsAssignableFrom(t));

    public void Visit(IDocumentObject startingPoint, Trace initialTrace = null)
    {
      running = true;
      initialTrace = initialTrace ?? new Trace();
      queue.Enqueue(Tuple.Create(startingPoint, initialTrace.With(startingPoint)));

      while (queue.Count > 0)
      {
        var pair = queue.Dequeue();
        var obj = pair.Item1;
        var trace = pair.Item2;

        // Only roots are deduplicated, and the set is kept across calls, so a second Visit on the
        // same instance skips objects it has already reached.
        if (visitedObjects.Add(obj))
        {
          VisitNode(obj, trace);
        }
      }
      running = false;
    }

    protected void EnqueueRoot(IDocumentObject documentObject, Trace newTrace)
    {
      queue.Enqueue(Tuple.Create(documentObject, newTrace.With(documentObject)));
    }

    protected void VisitNode(IDocumentObject obj, Trace trace)
    {
      if (ShouldProcess(obj))
      {
        Process(obj, trace);
      }
    }

    protected virtual bool ShouldProcess(IDocumentObject obj)
    {
      return true;
    }

    protected virtual void Process(IDocumentObject obj, Trace trace)
    {
      typeWalk.GetImmediateChildren(obj).Cast<IDocumentObject>().ForEach(child => VisitNode(child, trace));
    }

    public class Trace
    {
      public Trace()
      {
        Steps = new object[] {};
      }

      public IEnumerable<object> Steps { get; private set; }

      /// <summary>
      /// Returns a new Trace and leaves this one unchanged, so sibling branches can extend the same
      /// parent trace.
      /// </summary>
      public Trace With(params object[] steps)
      {
        return new Trace {Steps = Steps.Concat(steps)};
      }
    }
  }
}
