/*
 * Marks the start of a git clean action for analytics. It passes the correlation id, operation id,
 * client and context unchanged to the shared action-start base, and only its event type string
 * sets it apart.
 */
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents
{
    public class GitCleanActionStartedEvent : Scope.ActionStartedEvent
    {
        public GitCleanActionStartedEvent(string correlationId, string operationId,
            GitVersionControlClient client, IVersionControlAnalyticScopeContext context) :
            base(correlationId, operationId, client, context)
        {
        }

        public override string EventType => "GIT_CLEAN_STARTED";
    }
}
