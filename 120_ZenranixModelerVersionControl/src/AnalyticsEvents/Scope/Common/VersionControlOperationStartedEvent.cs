using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common
{
    // Intended to be extended by other classes that resemble OperationNameStartedEvents and OperationNameFinishedEvents.
    // The classes that extend from here should be suffixed by `Event` because they represent an analytical event.
    public abstract class VersionControlOperationStartedEvent : OperationStartedEvent
    {
        private string RepositoryType { get; }

        private long RepositorySize { get; }

        private bool IsMainBranch { get; }

        /// <summary>
        /// Copies the context values at start, so later context changes do not alter this event.
        /// </summary>
        protected VersionControlOperationStartedEvent(string correlationId, IVersionControlAnalyticScopeContext context)
            : base(correlationId)
        {
            RepositoryType = context.RepositoryType;
            RepositorySize = context.RepositorySize;
            IsMainBranch = context.IsMainBranch;
        }
        protected override void AddFields(IDictionary<string, string> map)
        {
            // Dictionary Add throws on a duplicate key, so subclasses must not reuse these field
            // names.
            base.AddFields(map);
            map.Add("repository_type", RepositoryType);
            // Size and flag are sent as strings produced by ToString.
            map.Add("repository_size", RepositorySize.ToString());
            map.Add("is_main_branch", IsMainBranch.ToString());
        }
    }
}
