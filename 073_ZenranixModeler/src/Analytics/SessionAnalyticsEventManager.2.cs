/*
 * Reports the start and end of an analytics session through the analytics event manager. The start
 * event is built by the session-start creator, the end event is a payload-free SESSION_END, and
 * each is passed as a delegate that SendEvent invokes.
 */
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class SessionAnalyticsEventManager : ISessionAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly ISessionStartAnalyticsEventCreator sessionStartAnalyticsEventCreator;

        public SessionAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager,
            ISessionStartAnalyticsEventCreator sessionStartAnalyticsEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.sessionStartAnalyticsEventCreator = sessionStartAnalyticsEventCreator;
        }

        public void RegisterSessionStart()
        {
            // Passing a lambda leaves the building of the start event to SendEvent instead of
            // doing it in this call.
            this.analyticsEventManager.SendEvent(() => this.sessionStartAnalyticsEventCreator.GetAnalyticsEvent());
        }
        public void RegisterSessionEnd()
        {
            this.analyticsEventManager.SendEvent(() => new SessionEndAnalyticsEvent());
        }
    }
}
