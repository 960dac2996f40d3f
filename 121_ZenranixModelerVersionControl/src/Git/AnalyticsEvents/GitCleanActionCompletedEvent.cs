/*
 * Reports a completed Git clean as an action event. Its fixed EventType tag sets it apart from
 * other action events.
 */
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents;

public class GitCleanActionCompletedEvent(
    string correlationId,
    ScopeResult result,
    string reason) : ActionCompletedEvent(correlationId, result, reason)
{
    public override string EventType => "GIT_CLEAN_COMPLETED";
}
