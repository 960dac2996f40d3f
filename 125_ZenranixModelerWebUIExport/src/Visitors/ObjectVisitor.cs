/*
 * Walks a graph of document objects breadth-first from a starting point, carrying a Trace of the
 * steps that led to each root. Roots wait in a FIFO queue and each is processed at most once.
 * Within a root, VisitNode recurses depth-first through the immediate children that TypeWalk
 * reports. Subclasses override ShouldProcess to prune nodes and Process to queue further roots
 * through EnqueueRoot. The visited set lives on the instance, so a second Visit on the same
 * visitor skips everything already visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;

namespace Zenranix.Modeler.WebUI.Export.Visitors
{
    public abstract class ObjectVisitor
    {
        public void Visit(IDocumentObject startingPoint, Trace initialTrace = null)
        {
            running = true;
            initialTrace = initialTrace ?? new Trace();

            // The starting object is added to its own trace, so Steps is never empty for a root.
            queue.Enqueue(Tuple.Create(startingPoint, initialTrace.With(startingPoint)));
            while (queue.Count > 0)
            {
                var (@object, trace) = queue.Dequeue();
                // Only dequeued roots are deduplicated; children reached through VisitNode are not
                // recorded, so a node met first as a child can still be processed again as a root.
                if (visitedObjects.Add(@object))
                    VisitNode(@object, trace);
            }

            running = false;
        }

        /// <summary>
        /// A null document is dropped silently. The queued root runs only after the current root's
        /// whole subtree finishes, which keeps recursion limited to one document's tree.
        /// </summary>
        protected void EnqueueRoot(IDocumentObject documentObject, Trace newTrace)
        {
            if (documentObject == null) return;
            queue.Enqueue(Tuple.Create(documentObject, newTrace.With(documentObject)));
        }

        /// <summary>
        /// There is no visited check here, so cycles among children must be stopped by subclasses,
        /// as PageVisitor does for snippet calls.
        /// </summary>
        protected void VisitNode(IDocumentObject obj, Trace trace)
        {
            if (obj == null) return;
            if (ShouldProcess(obj))
                Process(obj, trace);
        }

        protected virtual bool ShouldProcess(IDocumentObject obj)
        {
            return true;
        }

        /// <summary>
        /// Every child gets the same trace; only subclasses extend it.
        /// </summary>
        protected virtual void Process(IDocumentObject obj, Trace trace)
        {
            typeWalk.GetImmediateChildren(obj)
                .Cast<IDocumentObject>()
                .ForEach(child => VisitNode(child, trace));
        }

        /// <summary>
        /// Shared by all visitors; its predicate accepts only types assignable to IDocumentObject.
        /// </summary>
        private static readonly TypeWalk typeWalk =
            new TypeWalk(t => typeof(IDocumentObject).IsAssignableFrom(t));

        private readonly Queue<Tuple<IDocumentObject, Trace>> queue = new Queue<Tuple<IDocumentObject, Trace>>();

        private readonly ISet<IDocumentObject> visitedObjects =
            new HashSet<IDocumentObject>();

        private bool running;

        /// <summary>
        /// Immutable: each With returns a new Trace whose sequences are lazy Concat chains over the
        /// previous ones. For example, a trace of [A] extended With(B, C) gives Steps [A, B, C]
        /// with the markers unchanged.
        /// </summary>
        public class Trace
        {
            public Trace()
            {
                Steps = new object[0];
                ImportantLocations = new ImportantLocationMarker[0];
            }

            public IEnumerable<object> Steps { get; private set; }

            public IEnumerable<ImportantLocationMarker> ImportantLocations { get; private set; }

            public Trace With(params object[] steps)
            {
                return new Trace
                {
                    Steps = this.Steps.Concat(steps),
                    ImportantLocations = this.ImportantLocations
                };
            }

            /// <summary>
            /// Each marker's Obj is appended to Steps, so markers also count as ordinary steps.
            /// </summary>
            public Trace With(params ImportantLocationMarker[] locations)
            {
                return new Trace
                {
                    Steps = this.Steps.Concat(locations.Select(x => x.Obj)),
                    ImportantLocations = this.ImportantLocations.Concat(locations)
                };
            }

            /// <summary>
            /// Returns the most recent step of type T, or default when there is none; for steps
            /// [page1, call, page2], LastStep&lt;Page&gt;() gives page2.
            /// </summary>
            public T LastStep<T>()
            {
                return Steps.OfType<T>().LastOrDefault();
            }

            public struct ImportantLocationMarker
            {
                public ImportantLocationMarker(object obj, string location = "")
                {
                    Obj = obj;
                    Location = location;
                }

                public object Obj { get; }

                public string Location { get; }
            }
        }
    }
}
