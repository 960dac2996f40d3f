/*
 * Analytics event for a failed commit; it passes the reason and the fixed event type COMMIT_FAILED
 * to its base.
 */
namespace Zenranix.Modeler.VersionControl.AnalyticsEvents;

internal class CommitFailedEvent : FailedOperationEvent
{
    public CommitFailedEvent(string reason) : base(reason, "COMMIT_FAILED")
    {
    }
}
