/*
 * Reports a finished commit as an analytics event. Only the fixed EventType tag differs from
 * OperationCompletedEvent.
 */
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents;

public class CommitOperationCompletedEvent(
    string correlationId,
    ScopeResult result,
    string reason) : OperationCompletedEvent(correlationId, result, reason)
{
    public override string EventType => "COMMIT_COMPLETED";
}
