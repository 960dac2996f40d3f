/*
 * Reports the session lifecycle to analytics. Start events come from a creator, end events carry
 * no data, and as a crash handler it sends one crashed-session event per crashed instance. Each
 * event goes to SendEvent as a deferred factory.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class SessionAnalyticsEventManager : ISessionAnalyticsEventManager, ICrashedInstanceHandler
    {
        private IAnalyticsEventManager analyticsEventManager;
        private ISessionStartAnalyticsEventCreator sessionStartAnalyticsEventCreator;

        public SessionAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, ISessionStartAnalyticsEventCreator sessionStartAnalyticsEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.sessionStartAnalyticsEventCreator = sessionStartAnalyticsEventCreator;
        }

        public void RegisterSessionStart()
        {
            this.analyticsEventManager.SendEvent(() => this.sessionStartAnalyticsEventCreator.GetAnalyticsEvent());
        }

        public void RegisterSessionEnd()
        {
            this.analyticsEventManager.SendEvent(() => new SessionEndAnalyticsEvent());
        }

        public void HandleCrashedInstances(IReadOnlyCollection<CrashedInstance> instances)
        {
            // An empty collection sends nothing. C# foreach gives each iteration a fresh variable,
            // so every lambda carries its own instance's session ID.
            foreach (var instance in instances)
            {
                this.analyticsEventManager.SendEvent(() => new SessionCrashedAnalyticsEvent(instance.SessionId));
            }
        }
    }
}
