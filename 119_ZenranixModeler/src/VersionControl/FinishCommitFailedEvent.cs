/*
 * Failure event tagged "FINISH_COMMIT_FAILED", carrying only the failure reason.
 */
namespace Zenranix.Modeler.VersionControl
{
    internal class FinishCommitFailedEvent : ApplicationEvents.FailedOperationEvent
    {
        public FinishCommitFailedEvent(string reason)
            : base(reason, "FINISH_COMMIT_FAILED")
        {
        }
    }
}
