/*
 * Failure event for commits, tagged "COMMIT_FAILED" and carrying the failure reason.
 */
namespace Zenranix.Modeler.VersionControl
{
    internal class CommitFailedEvent : ApplicationEvents.FailedOperationEvent
    {
        public CommitFailedEvent(string reason)
            : base(reason, "COMMIT_FAILED")
        {
        }
    }
}
