/*
 * Records the start of a commit as an analytics event with the type "COMMIT_STARTED", carrying the
 * command mode given at construction.
 */
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common.Enums;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents
{
    public class CommitVersionControlOperationStartedEvent : VersionControlOperationStartedEvent
    {
		public CommitVersionControlOperationStartedEvent(string correlationId,
                                                         IVersionControlAnalyticScopeContext context,
                                                         CommandMode commandMode) : base(correlationId, context)
        {
            CommandMode = commandMode;
        }

        private CommandMode CommandMode { get;  }

        public override string EventType => "COMMIT_STARTED";

        protected override void AddFields(IDictionary<string, string> map)
		{
            // The mode is written under the key "mode" as the name of the enum member, which is
            // what ToString returns for it.
            map.Add("mode", CommandMode.ToString());
        }
    }
}
