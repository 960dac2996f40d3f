/*
 * Reports a completed copy of a directory with its files as an action event. The constructor
 * arguments pass straight to ActionCompletedEvent.
 */
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents;

public class CopyDirectoryWithFilesActionCompletedEvent(
    string correlationId,
    ScopeResult result,
    string reason) : ActionCompletedEvent(correlationId, result, reason)
{
    public override string EventType => "GIT_COPY_DIRECTORY_WITH_FILES_COMPLETED";
}
