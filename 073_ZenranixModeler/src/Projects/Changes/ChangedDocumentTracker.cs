/*
 * Collects which documents changed since the last processing pass, dropping to Unknown when the
 * project structure changes or it closes. Event handlers and TryProcessChangesSync share one
 * ProjectChanges reference that is swapped lock-free, so edits arriving during processing are
 * kept.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Changes
{
    [Service]
    class ChangedDocumentTracker : IChangedDocumentTracker
    {
        /// <summary>
        /// Starts Unknown, so the first snapshot carries no change list.
        /// </summary>
        private ProjectChanges changes = ProjectChanges.Unknown;

        public ChangedDocumentTracker(IProjectManager projectManager)
        {
            projectManager.ProjectStructureChanged += this.Reset;
            projectManager.ProjectDocumentContentsChanged += this.OnDocumentContentsChanged;
            projectManager.ProjectClosed += (_, _) => this.Reset();
        }

        public void TryProcessChangesSync(Action<ProjectChanges> changeProcessor)
        {
            // Takes the accumulated changes and leaves Empty in their place, so edits made while
            // the processor runs collect separately.
            var changesSnapshot = Interlocked.Exchange(ref this.changes, ProjectChanges.Empty);
            try
            {
                changeProcessor(changesSnapshot);
            }
            catch
            {
                this.UpdateChanges(c => c.Combine(changesSnapshot));
                throw;
            }

            // Changes that arrived during processing make the result stale: the snapshot is merged
            // back for the next attempt and the call is cancelled.
            if(!this.changes.IsEmpty)
            {
                this.UpdateChanges(c => c.Combine(changesSnapshot));
                throw new OperationCanceledException();
            }
        }

        private void Reset()
        {
            this.UpdateChanges(_ => ProjectChanges.Unknown);
        }

        private void OnDocumentContentsChanged(DocumentContentsChangedEventArgs args)
        {
            if (!args.OnlyVisualChanges)
            {
                this.UpdateChanges(c => c.With(args.Document));
            }
        }

        private void UpdateChanges(Func<ProjectChanges, ProjectChanges> modifier)
        {
            ProjectChanges previousChanges;
            ProjectChanges newChanges;
            do
            {
                previousChanges = this.changes;
                newChanges = modifier(previousChanges);
            } while (Interlocked.CompareExchange(ref this.changes, newChanges, previousChanges) != previousChanges);
        }
    }
}
