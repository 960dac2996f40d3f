/*
 * Reports a completed Git directory check as an action event. The correlation id, result and
 * reason pass unchanged to ActionCompletedEvent.
 */
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents;

public class GitCheckDirectoryActionCompletedEvent(
    string correlationId,
    ScopeResult result,
    string reason) : ActionCompletedEvent(correlationId, result, reason)
{
    public override string EventType => "GIT_CHECK_DIRECTORY_COMPLETED";
}
