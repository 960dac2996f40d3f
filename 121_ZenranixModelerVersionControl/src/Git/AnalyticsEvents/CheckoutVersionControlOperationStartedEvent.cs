/*
 * Records the start of a checkout as an analytics event with the type "CHECKOUT_STARTED", adding
 * the requested project id to the fields the base event collects.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents
{
	public class CheckoutVersionControlOperationStartedEvent : VersionControlOperationStartedEvent
    {
        private readonly string sprintrProjectId;

		public CheckoutVersionControlOperationStartedEvent(string correlationId,
                                                           IVersionControlAnalyticScopeContext context,
                                                           string sprintrProjectId) : base(correlationId, context)
		{
            this.sprintrProjectId = sprintrProjectId;
        }

        protected override void AddFields(IDictionary<string, string> map)
		{
            // The base fields go in first, so the project id follows whatever the base event adds.
            base.AddFields(map);
            map.Add("requested_sprintr_project_id", sprintrProjectId);
        }

        public override string EventType => "CHECKOUT_STARTED";
    }
}
