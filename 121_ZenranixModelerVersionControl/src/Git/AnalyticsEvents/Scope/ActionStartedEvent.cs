using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope
{
    /// <summary>
    /// Shared base for the started events of a Git action inside an operation: besides the
    /// repository context it names the operation the action belongs to and the Git client that
    /// runs it (command line or LibGit2).
    /// </summary>
    public abstract class ActionStartedEvent : VersionControlOperationStartedEvent
    {
        private string OperationId { get; }

        private GitVersionControlClient Client { get; }

        protected ActionStartedEvent(string correlationId, string operationId, GitVersionControlClient client,
            IVersionControlAnalyticScopeContext context)
            : base(correlationId, context)
        {
            OperationId = operationId;
            Client = client;
        }

        protected override void AddFields(IDictionary<string, string> map)
        {
            base.AddFields(map);
            map.Add("operation_id", OperationId);
            map.Add("client", Client.ToString());
        }
    }
}
