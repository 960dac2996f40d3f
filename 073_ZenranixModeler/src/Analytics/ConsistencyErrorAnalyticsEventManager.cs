/*
 * Sends consistency-problem snapshots to analytics. RegisterConsistencyErrorStatus passes the
 * event manager a deferred callback, and that callback asks the creator to turn the problems into
 * events. The conversion therefore happens inside SendEvents rather than at the call site.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class ConsistencyErrorAnalyticsEventManager : IConsistencyErrorAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IConsistencyErrorStatusAnalyticsEventCreator consistencyErrorStatusAnalyticsEventCreator;

        public ConsistencyErrorAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, IConsistencyErrorStatusAnalyticsEventCreator consistencyErrorStatusAnalyticsEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.consistencyErrorStatusAnalyticsEventCreator = consistencyErrorStatusAnalyticsEventCreator;
        }

        public void RegisterConsistencyErrorStatus(IProblems problems)
        {
            // The lambda captures problems; when, and whether, it runs is up to SendEvents.
            analyticsEventManager.SendEvents(() => consistencyErrorStatusAnalyticsEventCreator.GetAnalyticsEvents(problems));
        }
    }
}
