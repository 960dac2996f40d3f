using System;

namespace Zenranix.Modeler.Jdm
{
    /// <summary>
    /// Keeps the project's Java dependencies in sync: takes sync requests, holds the status of the
    /// last sync and lets callers wait until the queued requests are done.
    /// </summary>
    public interface IJarDependencyManager
    {
        SyncStatus Status { get; set; }

        bool IsDisabled { get; }

        void RequestSync(SyncRequestType syncRequestType);

        void UpdateStatus();

        /// <summary>
        /// Returns false when cancellationCheck asks to stop before the sync is done.
        /// </summary>
        bool WaitForSync(Func<bool> cancellationCheck);
    }
}
