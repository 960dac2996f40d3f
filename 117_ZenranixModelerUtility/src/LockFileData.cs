using System;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// What a lock file records about the instance that holds the lock.
    /// </summary>
    public class LockFileData
    {
        public LockFileData(string machineName, string userName, int processId, DateTime acquiredAtUtc)
        {
            MachineName = machineName;
            UserName = userName;
            ProcessId = processId;
            AcquiredAtUtc = acquiredAtUtc;
        }

        public string MachineName { get; }

        public string UserName { get; }

        public int ProcessId { get; }

        public DateTime AcquiredAtUtc { get; }
    }
}
