/*
 * Reports a failed commit finish through the failed-operation base class.
 */
namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    internal class FinishCommitFailedEvent : FailedOperationEvent
    {
        public FinishCommitFailedEvent(string reason) : base(reason, "FINISH_COMMIT_FAILED")
        {
        }
    }
}
