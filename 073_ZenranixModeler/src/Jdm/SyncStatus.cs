/*
 * Models a dependency sync status as a closed set of values: two shared singletons for states that
 * carry no data, and nested subclasses whose instances carry the data of an in-progress,
 * successful or failed run.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Jdm
{
    public class SyncStatus
    {
        public static readonly SyncStatus NotRun = new SyncStatus("NotRun");
        public static readonly SyncStatus Disabled = new SyncStatus("Disabled");

        private readonly string name;

        /// <summary>
        /// Because this constructor is private, only this class and its nested classes can call it,
        /// so no other type can add a status kind.
        /// </summary>
        private SyncStatus(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Returns the fixed kind name, so all instances of one subclass print the same text.
        /// </summary>
        public override string ToString() => name;

        public class InProgress : SyncStatus
        {
            public SyncStatus PreviousStatus { get; }

            /// <summary>
            /// Keeps the status that held before this run began.
            /// </summary>
            public InProgress(SyncStatus previousStatus) : base("InProgress")
            {
                PreviousStatus = previousStatus;
            }
        }

        public class Succeeded : SyncStatus
        {
            public IList<string> SyncedDependencies { get; }

            public Succeeded(IList<string> syncedDependencies) : base("Succeeded")
            {
                SyncedDependencies = syncedDependencies;
            }
        }

        public class Failed : SyncStatus
        {
            public Core.Jdm.DependencySynchronizationException Cause { get; }
                
            public IList<string> FailedDependencies { get; }

            public Failed(Core.Jdm.DependencySynchronizationException cause, IList<string> failedDependencies) : base("Failed")
            {
                Cause = cause;
                FailedDependencies = failedDependencies;
            }
        }
    }
}
