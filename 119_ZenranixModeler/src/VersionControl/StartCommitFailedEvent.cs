/*
 * Failure event tagged "START_COMMIT_FAILED", carrying only the failure reason.
 */
namespace Zenranix.Modeler.VersionControl
{
    internal class StartCommitFailedEvent : ApplicationEvents.FailedOperationEvent
    {
        public StartCommitFailedEvent(string reason)
            : base(reason, "START_COMMIT_FAILED")
        {
        }
    }
}
