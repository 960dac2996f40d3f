/*
 * Reports the current consistency problems to analytics. RegisterConsistencyErrorStatus gives the
 * analytics event manager a delegate that asks the status creator for events built from the given
 * problems, and the manager sends whatever that delegate returns.
 */
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class ConsistencyErrorAnalyticsEventManager : IConsistencyErrorAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IConsistencyErrorStatusAnalyticsEventCreator consistencyErrorStatusAnalyticsEventCreator;

        public ConsistencyErrorAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager,
            IConsistencyErrorStatusAnalyticsEventCreator consistencyErrorStatusAnalyticsEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.consistencyErrorStatusAnalyticsEventCreator = consistencyErrorStatusAnalyticsEventCreator;
        }

        public void RegisterConsistencyErrorStatus(IProblems problems)
        {
            // SendEvents takes a factory rather than ready-made events, so the creator runs only
            // when the event manager invokes the delegate; problems is captured by the lambda.
            this.analyticsEventManager.SendEvents(() =>
            {
                return this.consistencyErrorStatusAnalyticsEventCreator.GetAnalyticsEvents(problems);
            });
        }
    }
}
