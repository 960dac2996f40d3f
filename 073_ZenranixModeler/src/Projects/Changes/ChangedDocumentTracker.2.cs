/*
 * Accumulates which documents changed since changes were last processed, using lock-free
 * compare-and-swap updates, and hands that batch to a processor. Structure changes and project
 * close reset it to Unknown, meaning everything must be redone.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Changes {
    [Service]
    internal class ChangedDocumentTracker : IChangedDocumentTracker {
        private ProjectChanges changes = ProjectChanges.Unknown;

        public ChangedDocumentTracker(IProjectManager projectManager) {
            projectManager.ProjectStructureChanged += Reset;
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;
            projectManager.ProjectClosed += (p, b) => Reset();
        }

        public void TryProcessChangesSync(Action<ProjectChanges> changeProcessor) {
            // Takes the pending changes and leaves Empty behind; if the processor throws, the
            // snapshot is merged back so no change is lost.
            var changesSnapshot = Interlocked.Exchange(ref changes, ProjectChanges.Empty);
            try {
                changeProcessor(changesSnapshot);
            } catch {
                UpdateChanges(c => c.Combine(changesSnapshot));

                throw;
            }

            /*
            * Note: there is an upper limit to the number of attempts (at least one). But this is okay, since this
            * method will be used from within a lock.
            */
            if (!changes.IsEmpty) {
                // Changes that arrive during processing make the result stale, so the snapshot is
                // merged back and the call is cancelled. A Reset to Unknown also lands here, since
                // IsEmpty is false for Unknown.
                UpdateChanges(c => c.Combine(changesSnapshot));

                throw new OperationCanceledException();
            }
        }

        private void Reset() {
            changes = ProjectChanges.Unknown;
        }

        private void OnDocumentContentsChanged(IDocument document, bool onlyVisualChanges) {
            UpdateChanges(c => c.With(document));
        }

        private void UpdateChanges(Func<ProjectChanges, ProjectChanges> modifier) {
            ProjectChanges original;
            ProjectChanges modified;

            do {
                original = changes;
                modified = modifier(original);
            } while (Interlocked.CompareExchange(ref changes, modified, original) != original);
        }
    }
}
