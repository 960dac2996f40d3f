using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    /// <summary>
    /// Change tracking for one project across all registered snapshots.
    /// </summary>
    public interface ISnapshotManager
    {
        /// <summary>
        /// Turns change tracking on or off.
        /// </summary>
        bool Enabled { get; set; }

        IProject Project { get; set; }

        /// <summary>
        /// Documents found changed or deleted by the last change calculation.
        /// </summary>
        IEnumerable<Guid> ChangedDocumentsIDs { get; }

        IEnumerable<Guid> DeletedDocumentsIDs { get; }

        /// <summary>
        /// Takes a snapshot of the current state of the project and the external files.
        /// </summary>
        void TakeSnapshot(IProgressInfo progressInfo = null);

        /// <summary>
        /// Calculates the changes in the project and the external files compared
        /// to the snapshot.
        /// </summary>
        /// <returns>true if the scan is complete without interruption</returns>
        bool CalculateChanges(IProgressInfo progressInfo = null);

        /// <summary>
        /// Resets the snapshot. This will mean that all changes since the previously
        /// taken snapshot will be cleared.
        /// </summary>
        void Reset();

        /// <summary>
        /// Determines if the changes made to the project since the last snapshot
        /// only contains changes that can be updated using the "Update Running Project"
        /// feature.
        /// </summary>
        /// <returns></returns>
        bool CanUpdateRunningProject();

        /// <summary>
        /// Determines if the jar files in the project are up-to-date.
        /// </summary>
        /// <returns></returns>
        bool IsProjectJarUpToDate();

        /// <summary>
        /// Changes recorded for the monitor with the given key.
        /// </summary>
        IEnumerable<string> GetFileChanges(string key);
    }
}
