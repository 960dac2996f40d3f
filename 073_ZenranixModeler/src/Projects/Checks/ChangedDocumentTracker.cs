/*
 * Collects which documents changed since the last processing run, with an unknown state that
 * absorbs any merge. The tracker starts unknown and returns to it when the project structure
 * changes or the project closes. Content-change events add documents with a lock-free retry loop,
 * and TryProcessChangesSync swaps the set out for an empty one, runs the processor, and puts the
 * snapshot back if the processor throws or new changes arrived meanwhile.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Changes;

namespace Zenranix.Modeler.Projects.Checks
{
    interface IChangedDocumentTracker
    {
        void TryProcessChangesSync(Action<ProjectChanges> changeProcessor);
    }

    [Service]
    internal class ChangedDocumentTracker : IChangedDocumentTracker
    {
        private ProjectChanges changes = ProjectChanges.Unknown;

        public ChangedDocumentTracker(IProjectManager projectManager)
        {
            projectManager.ProjectStructureChanged += Reset;
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;
            projectManager.ProjectClosed += (p, b) => Reset();
        }

        public void TryProcessChangesSync(Action<ProjectChanges> changeProcessor)
        {
            // Atomically takes the accumulated changes and leaves a fresh empty set, so events
            // during processing collect separately.
            var changesSnapshot = Interlocked.Exchange(ref changes, ProjectChanges.Empty);

            void UndoTakingSnapshot()
            {
                // Merges the snapshot back into whatever arrived since, so no change is lost; if
                // either side is unknown the result is unknown.
                changes = changes.Combine(changesSnapshot);
            }

            try
            {
                changeProcessor(changesSnapshot);
            }
            catch
            {
                UndoTakingSnapshot();

                // Let the caller deal with the exception as well
                throw;
            }

            // A change during processing, including a reset to unknown (which is not empty), makes
            // the run stale: the snapshot is restored and OperationCanceledException is thrown.
            if (!changes.IsEmpty)
            {
                UndoTakingSnapshot();
                throw new OperationCanceledException();
            }
        }

        private void Reset()
        {
            changes = ProjectChanges.Unknown;
        }

        void OnDocumentContentsChanged(DocumentContentsChangedEventArgs e)
        {
            while (true)
            {
                var curChanges = changes;
                var newChanges = curChanges.With(e.Document);
                // Compares by reference; if another thread replaced the set between the read and
                // the swap, the loop retries with the newer value. With on an unknown set returns
                // the same instance, so the swap then leaves it unknown.
                if (Interlocked.CompareExchange(ref changes, newChanges, curChanges) == curChanges)
                {
                    break;
                }
            }
        }
    }
}
