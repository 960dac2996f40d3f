/*
 * Walks documents breadth-first. The caller seeds the queue with AddWorkItem and then calls
 * DoWork, which hands each document to the callback no more than once. The callback receives the
 * walk itself and may queue further documents; each queued item carries a copy of the trace that
 * led to it, so CurrentTrace describes the path to the document now being handled.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    public class ProjectDocumentTreeWalk
    {
        public ProjectDocumentTreeWalk(Action<IDocument, ProjectDocumentTreeWalk> handleDocument)
        {
            this.handleDocument = handleDocument;
        }

        private readonly Action<IDocument, ProjectDocumentTreeWalk> handleDocument;
        private readonly Queue<WorkItem> work = new Queue<WorkItem>();
        /// <summary>
        /// A document queued several times is handled only once, under the trace of whichever copy
        /// is dequeued first.
        /// </summary>
        private readonly HashSet<IDocument> visitedDocuments = new HashSet<IDocument>();
        private ApplicationTrace currentTrace = new ApplicationTrace();

        private void AddStep(string text)
        {
            currentTrace.AddStep(text);
        }

        private void RemoveStep()
        {
            currentTrace.RemoveStep();
        }

        public string CurrentTrace
        {
            // Returns an empty string if the trace is null.
            get { return currentTrace?.ToString() ?? ""; }
        }

        private void AddStep(IDocumentObject obj)
        {
            currentTrace.AddStep(
                Description.TypeAndName(obj, false, true));
        }

        public void DoWork()
        {
            // Loops until the queue is empty, including items that handlers add during this loop.
            while (work.Count > 0) {
                WorkItem item = work.Dequeue();
                if (!visitedDocuments.Add(item.Document)) {
                    continue;
                }

                // Replaces the current trace with a copy of the queued one plus a step for the
                // document, so AddWorkItem calls from the handler extend this path.
                currentTrace = item.Trace.Duplicate();
                AddStep(item.Document);

                handleDocument(item.Document, this);

                // Drops the document step again after the handler returns.
                RemoveStep();
            }
        }

        public void AddWorkItem(IDocument document, string traceText)
        {
            // The step is added only long enough to copy the trace into the queued item and is
            // then removed, leaving the current trace as it was.
            AddStep(traceText);
            work.Enqueue(new WorkItem(document, currentTrace.Duplicate()));
            RemoveStep();
        }

        private class WorkItem
        {
            public IDocument Document { get; private set; }

            public ApplicationTrace Trace { get; private set; }

            public WorkItem(IDocument document, ApplicationTrace trace)
            {
                Document = document;
                Trace = trace;
            }

            public override string ToString()
            {
                return Description.TypeAndName(this.Document, false, true) + ": " + this.Trace;
            }
        }
    }
}
