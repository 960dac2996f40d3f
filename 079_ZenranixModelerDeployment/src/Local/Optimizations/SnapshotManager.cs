/*
 * Coordinates the injected ISnapshot implementations for one project at a time, forwarding each
 * operation to all of them and combining their answers. Every operation and ID query requires
 * Enabled to be true and otherwise throws InvalidOperationException. The file change query is
 * answered by the FileSystemSnapshot among them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    [Service]
    public class SnapshotManager : ISnapshotManager
    {
        private IProject project;
        private readonly IList<ISnapshot> snapshots;

        public SnapshotManager([NotNull] IEnumerable<ISnapshot> snapshots)
        {
            if (snapshots == null)
            {
                throw new ArgumentNullException(nameof(snapshots));
            }

            this.snapshots = snapshots.ToList();
        }

        public bool Enabled { get; set; }

        public IProject Project
        {
            get => project;
            // Switching to a different project resets every snapshot first, so no baseline of the
            // old project is compared with the new one; this goes through Reset and therefore
            // throws when the manager is disabled, leaving the project unchanged.
            set
            {
                if (project != value)
                {
                    Reset();
                    project = value;
                }
            }
        }

        public IEnumerable<Guid> ChangedDocumentsIDs => GetSnapshot<ModelSnapshot>().ChangedDocumentsIDs;

        public IEnumerable<Guid> DeletedDocumentsIDs => GetSnapshot<ModelSnapshot>().DeletedDocumentsIDs;

        public IEnumerable<string> GetFileChanges(string key) => GetSnapshot<FileSystemSnapshot>().GetChanges(key);

        private void EnsureEnabled()
        {
            if (!Enabled)
            {
                throw new InvalidOperationException("Snapshot manager is not enabled");
            }
        }

        public void TakeSnapshot(IProgressInfo progressInfo = null)
        {
            using (PerformanceLogger.Measure(506))
            {
                EnsureEnabled();

                foreach (var snapshot in this.snapshots)
                {
                    // Stops at the first snapshot that fails; the ones after it keep whatever
                    // state they had.
                    if (!snapshot.TakeSnapshot(project, progressInfo))
                    {
                        return;
                    }
                }
            }
        }

        public void Reset()
        {
            EnsureEnabled();
            foreach (var snapshot in this.snapshots)
            {
                snapshot.Reset();
            }
        }

        public bool CalculateChanges(IProgressInfo progressInfo = null)
        {
            EnsureEnabled();
            // All stops at the first false, so snapshots after a failing one are not recalculated
            // in that call.
            return this.snapshots.All(snapshot => snapshot.CalculateChanges(project, progressInfo));
        }

        public bool CanUpdateRunningProject()
        {
            EnsureEnabled();
            // True only when every snapshot agrees.
            return this.snapshots.All(s => s.CanUpdateRunningProject(project));
        }

        public bool IsProjectJarUpToDate()
        {
            EnsureEnabled();
            return this.snapshots.All(s => s.IsProjectJarUpToDate(project));
        }
        
        private T GetSnapshot<T>()
            where T : ISnapshot
        {
            EnsureEnabled();
            // First throws when no snapshot of that type was injected.
            return snapshots.OfType<T>().First();
        }
    }
}
