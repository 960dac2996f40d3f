/*
 * Walks a graph of document objects from a starting point and records, for each object reached, a
 * trace of how it got there. Visit takes queued roots in breadth-first order and passes each
 * unseen one to VisitNode. VisitNode asks ShouldProcess and then calls Process, and the base
 * Process recurses depth-first into the object's immediate children with the same trace.
 * Subclasses prune subtrees by returning false from ShouldProcess and follow references by calling
 * EnqueueRoot from Process.
 */
namespace Zenranix.Modeler.WebUI.Visitors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage.TypeWalks;

    public abstract class ObjectVisitor
    {
        /// <summary>
        /// Built with a predicate that accepts types assignable to IDocumentObject; it is static,
        /// so one instance serves every visitor.
        /// </summary>
        private static readonly TypeWalk typeWalk = new TypeWalk(t => typeof (IDocumentObject).IsAssignableFrom(t));
        private readonly Queue<Tuple<IDocumentObject, Trace>> queue = new Queue<Tuple<IDocumentObject, Trace>>();
        private bool running = false;
        /// <summary>
        /// Never cleared, so a root already reached in an earlier Visit call on this instance is
        /// skipped in later calls.
        /// </summary>
        private readonly ISet<IDocumentObject> visitedObjects = new HashSet<IDocumentObject>();

        public void Visit(IDocumentObject startingPoint, Trace initialTrace = null)
        {
            this.running = true;
            initialTrace = initialTrace ?? new Trace();
            this.queue.Enqueue(Tuple.Create(startingPoint, initialTrace.With(startingPoint)));
            while (this.queue.Count > 0)
            {
                Tuple<IDocumentObject, Trace> tuple;
                IDocumentObject obj;
                Trace trace;
                tuple = this.queue.Dequeue();
                obj = tuple.Item1;
                trace = tuple.Item2;
                // Add returns false for a root seen before, which keeps cycles between documents
                // from looping.
                if (this.visitedObjects.Add(obj))
                {
                    this.VisitNode(obj, trace);
                }
            }

            this.running = false;
        }

        protected void EnqueueRoot(IDocumentObject documentObject, Trace newTrace)
        {
            if (documentObject == null)
            {
                return;
            }

            this.queue.Enqueue(Tuple.Create(documentObject, newTrace.With(documentObject)));
        }

        /// <summary>
        /// Nodes reached here are not checked against visitedObjects, only queued roots are; a
        /// false ShouldProcess skips the object and its whole subtree.
        /// </summary>
        protected void VisitNode(IDocumentObject obj, Trace trace)
        {
            if (obj == null)
            {
                return;
            }

            if (this.ShouldProcess(obj))
            {
                this.Process(obj, trace);
            }
        }

        protected virtual bool ShouldProcess(IDocumentObject obj)
        {
            return true;
        }

        protected virtual void Process(IDocumentObject obj, Trace trace)
        {
            // Children inherit the parent's trace unchanged; only subclasses extend it, when they
            // follow a reference.
            typeWalk.GetImmediateChildren(obj).Cast<IDocumentObject>().ForEach(child => this.VisitNode(child, trace));
        }

        public class Trace
        {
            public IEnumerable<object> Steps { get; protected set; }
            public IEnumerable<ImportantLocationMarker> ImportantLocations { get; protected set; }

            public Trace()
            {
                this.Steps = new object[0];
                this.ImportantLocations = new ImportantLocationMarker[0];
            }

            /// <summary>
            /// Returns a new trace and leaves this one unchanged, so sibling branches that hold the
            /// same trace never see each other's steps.
            /// </summary>
            public virtual Trace With(params object[] steps)
            {
                return new Trace
                       {
                           Steps = this.Steps.Concat(steps), ImportantLocations = this.ImportantLocations
                       };
            }

            /// <summary>
            /// Each marker's Obj is added to Steps too, so Contains and LastStep see it; e.g. Steps
            /// [A] plus marker (B, "x") gives Steps [A, B] and one marker.
            /// </summary>
            public virtual Trace With(params ImportantLocationMarker[] locations)
            {
                return new Trace
                       {
                           Steps = this.Steps.Concat(locations.Select(x => x.Obj)),
                           ImportantLocations = this.ImportantLocations.Concat(locations)
                       };
            }

            public T LastStep<T>()
            {
                // Returns default(T) when no step has type T.
                return this.Steps.OfType<T>().LastOrDefault();
            }

            public struct ImportantLocationMarker
            {
                public object Obj { get; }
                public string Location { get; }

                public ImportantLocationMarker(object obj, string location = "")
                {
                    this.Obj = obj;
                    this.Location = location;
                }
            }
        }
    }
}
